using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace DraviLix
{
    public partial class RevitUtility
    {
        /// <summary>
        /// This value is in milliseconds if used as a delay for a progress bar.
        /// </summary>
        public const int PROGRESSBAR_DELAY = 300;

        /// <summary>
        /// Validates the filename
        /// </summary>
        public static string GetFormattedFileName(string _strFileName)
        {
            //  The default is to not create the directory
            return GetFormattedFileName(_strFileName, false);
        }

        /// <summary>
        /// Validates the filename
        /// </summary>
        public static string GetFormattedFileName(string _strFileName, bool _bCreateDirectory)
        {
            //  Initialize the return string
            string strReturn = string.Empty;

            //  Confirm there is something to parse
            if (_strFileName != string.Empty)
            {
                //  First, change the foward slashes to back slashes
                _strFileName = _strFileName.Replace('/', '\\');

                //  Get the name of the file
                System.IO.FileInfo fiCurrentFile = new System.IO.FileInfo(_strFileName);
                // The directory stays empty when the name has no backslash, so a bare file name
                // comes back unchanged, with no directory added and none created.
                string strDirectory = string.Empty;
                // FileInfo resolves relative paths against the current directory, but only when a
                // separator exists is that resolved directory used.
                string strName = fiCurrentFile.Name;

                //  Get the directory portion of the filename
                if (_strFileName.IndexOf('\\') >= 0)
                {
                    //  Get the directory from the FileInfo structure
                    strDirectory = fiCurrentFile.DirectoryName;

                    //  Does the directory terminate with a backslash?
                    if (!strDirectory.EndsWith("\\"))
                    {
                        //  Add the backslash to the end of the string
                        strDirectory += "\\";
                    }
                }

                //  Create the directory, if neccessary
                if (_bCreateDirectory && strDirectory != string.Empty && !System.IO.Directory.Exists(strDirectory))
                {
                    // The directory is created only on request. An empty directory is never
                    // created.
                    System.IO.Directory.CreateDirectory(strDirectory);
                }

                //  Concatenate everything together to get the return string
                strReturn = strDirectory + strName;
            }

            //  Return the formatted filename
            return strReturn;
        }

        /// <summary>
        /// Compares two filenames after formatting them, ignoring case
        /// </summary>
        public static int CompareFileNames(string _strFirstFileName, string _strSecondFileName)
        {
            // The comparison is case-insensitive, matching how Windows treats file names. Both
            // names are normalized to backslashes and full directories first.
            return string.Compare(RevitUtility.GetFormattedFileName(_strFirstFileName), RevitUtility.GetFormattedFileName(_strSecondFileName), true);
        }

        /// <summary>
        /// Strips off the file title and returns only the directory with a backslash termination
        /// </summary>
        public static string GetFormattedDirectoryName(string _strDirectoryName)
        {
            //  Default is to redirect to the other version of GetFormattedDirectoryName with a firm indication that the directory is NOT to be created
            return GetFormattedDirectoryName(_strDirectoryName, false);
        }

        /// <summary>
        /// Strips off the file title and returns only the directory with a backslash termination
        /// </summary>
        public static string GetFormattedDirectoryName(string _strDirectoryName, bool _bCreateDirectory)
        {
            //  Initialize the return string
            string strReturn = string.Empty;

            //  Confirm there is something to parse
            if (_strDirectoryName != string.Empty)
            {
                //  First, change the foward slashes to back slashes
                _strDirectoryName = _strDirectoryName.Replace('/', '\\');

                //  Get the name of the directory
                System.IO.DirectoryInfo diCurrentDirectory = new System.IO.DirectoryInfo(_strDirectoryName);
                // FullName resolves relative paths against the current directory, so the result
                // always has an absolute and backslash-terminated form.
                string strName = diCurrentDirectory.FullName;

                //  Does the directory terminate with a backslash?
                if (!strName.EndsWith("\\"))
                {
                    //  Add the backslash to the end of the string
                    strName += "\\";
                }

                //  Create the directory, if neccessary
                if (_bCreateDirectory && !System.IO.Directory.Exists(strName))
                {
                    // CreateDirectory also creates any missing parent folders.
                    System.IO.Directory.CreateDirectory(strName);
                }

                //  Concatenate everything together to get the return string
                strReturn = strName;
            }

            //  Return the formatted filename
            return strReturn;
        }

        /// <summary>
        /// Compares two directory names after formatting them, ignoring case
        /// </summary>
        public static int CompareDirectoryNames(string _strFirstDirectoryName, string _strSecondDirectoryName)
        {
            // Both names are normalized to absolute paths with a trailing backslash, so "C:/a" and
            // "c:\A\" compare equal.
            return string.Compare(RevitUtility.GetFormattedDirectoryName(_strFirstDirectoryName), RevitUtility.GetFormattedDirectoryName(_strSecondDirectoryName), true);
        }

        /// <summary>
        /// This overload is for callers that do not need the elevation. The elevation is computed
        /// and then discarded.
        /// </summary>
        public static Autodesk.Revit.DB.Element GetSurfaceContainingPoint(Eps_Point _FindPoint, List<TopographySurfaceContainer> _SurfaceList)
        {
            //  Declare local variables
            double dElevation = 0;

            //  Send the common command with an unused input, and toss away the elevation
            return GetSurfaceContainingPoint(_FindPoint, _SurfaceList, ref dElevation);
        }


        /// <summary>
        /// Find a Family file name on the local file system
        /// </summary>
        public static bool GetFullFamilyFilenameIfExist(string _strSearchFilename, ref string _strFullFamilyFilename)
        {
            //  Send the internal command with no Subfolder designation
            return GetFullFamilyFilenameIfExist(string.Empty, _strSearchFilename, ref _strFullFamilyFilename);
        }

        /// <summary>
        /// Find a Family file name on the local file system
        /// </summary>
        public static bool GetFullFamilyFilenameIfExist(string _strLibrarySubFolder, string _strSearchFilename, ref string _strFullFamilyFilename)
        {
            //  Ensure that the Subfolder passed in has been properly cleaned
            if ((_strLibrarySubFolder != string.Empty) && (!_strLibrarySubFolder.EndsWith("\\")))
                _strLibrarySubFolder += "\\";

            //  Declare local variables
            string strSearchSubFolder = string.Empty;

            //  Setup the Subfolder to include the revit version as the beginning of the search
            strSearchSubFolder = @"2011\";

            //  Try to find the family file in the Library Path for the sepcific Revit version
            ApplicationUtility.RegistryPaths.GetLibraryPath(strSearchSubFolder + _strLibrarySubFolder + _strSearchFilename, ref _strFullFamilyFilename);

            //  Try to retrieve the file from the disk specifically
            if (System.IO.File.Exists(_strFullFamilyFilename))
                return true;

            //  Try to find the family file in the Sample Path for the sepcific Revit version
            ApplicationUtility.RegistryPaths.GetSamplePath(strSearchSubFolder + _strSearchFilename, ref _strFullFamilyFilename);

            //  Try to retrieve the file from the disk specifically
            if (System.IO.File.Exists(_strFullFamilyFilename))
                return true;

            //  Try to find the family file in the Library Path
            ApplicationUtility.RegistryPaths.GetLibraryPath(_strLibrarySubFolder + _strSearchFilename, ref _strFullFamilyFilename);

            //  Try to retrieve the file from the disk
            if (System.IO.File.Exists(_strFullFamilyFilename))
                return true;

            //  Try to find the family file in the Sample Path
            ApplicationUtility.RegistryPaths.GetSamplePath(_strSearchFilename, ref _strFullFamilyFilename);

            //  Try to retrieve the file from the disk
            if (System.IO.File.Exists(_strFullFamilyFilename))
                return true;

            //  There is NO file on the disk
            return false;
        }

        /// <summary>
        /// Returns the topography surface that contains the point.
        /// </summary>
        public static Autodesk.Revit.DB.Element GetSurfaceContainingPoint(Eps_Point _FindPoint, List<TopographySurfaceContainer> _SurfaceList, ref double _dElevation)
        {
            //  Send the common command with an unused input
            return GetSurfaceContainingPoint(_FindPoint, _SurfaceList, null, ref _dElevation);
        }

        /// <summary>
        /// Returns the topography surface that contains the point.
        /// </summary>
        public static Autodesk.Revit.DB.Element GetSurfaceContainingPoint(Eps_Point _FindPoint, List<TopographySurfaceContainer> _SurfaceList, Phase _CurPhase, ref double _dElevation)
        {
            //  Declare local variables
            _dElevation = 0;
            // The first surface in list order that contains the point wins. The elevation written
            // is the one set by that surface's lookup.
            Autodesk.Revit.DB.Element EvaluationElement = null;

            //  Confirm that there are surfaces to cycle through
            if (_SurfaceList != null && _SurfaceList.Count > 0)
            {
                //  Cycle through the Surfaces
                for (int i = 0; i < _SurfaceList.Count; i++)
                {
                    //  Get the answer
                    EvaluationElement = _SurfaceList[i].GetSurfaceContainingPoint(_FindPoint, _CurPhase, ref _dElevation);
                    // Later containers may still have overwritten the elevation on their failed
                    // tries before a match. It is left as the last value written when nothing
                    // matches.
                    if (EvaluationElement != null)
                        return EvaluationElement;
                }
            }

            //  Return NULL if an occupied surface has nto been found
            return null;
        }

        /// <summary>
        /// Asks the user to select elements in the project.
        /// </summary>
        public static bool GetElementsFromProject(Autodesk.Revit.DB.Document _Document, string _strPrompt, ref Autodesk.Revit.DB.ElementSet _Elements)
        {
            //  This is a fundamental wrapper allowing for the proper call
            return RevitUtility.GetElementsFromProject(_Document, _strPrompt, ref _Elements, true, PickMethod.PickObject);
        }

        /// <summary>
        /// Asks the user to select elements in the project.
        /// </summary>
        public static bool GetElementsFromProject(Autodesk.Revit.DB.Document _Document, string _strPrompt, ref Autodesk.Revit.DB.ElementSet _Elements, bool _bDisplayError)
        {
            //  This is a fundamental wrapper allowing for the proper call
            return RevitUtility.GetElementsFromProject(_Document, _strPrompt, ref _Elements, _bDisplayError, PickMethod.PickObject);
        }

        /// <summary>
        /// Asks the user to select elements in the project.
        /// </summary>
        public static bool GetElementsFromProject(Autodesk.Revit.DB.Document _Document, string _strPrompt, ref Autodesk.Revit.DB.ElementSet _Elements, bool _bDisplayError, PickMethod _PickMethod)
        {
            //  Get the current document
            Autodesk.Revit.UI.UIDocument UIDoc = new Autodesk.Revit.UI.UIDocument(_Document);

            //  Ask the user for the selection
            if (_PickMethod == PickMethod.PickObject)
            {
                Autodesk.Revit.DB.Reference PickedReference = null;

                // A cancelled pick throws rather than returning null, so the cancel path shows a
                // warning, while the null path shows an error.
                try
                {
                    PickedReference = UIDoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, _strPrompt);
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException ex)
                {
                    //  Display an error message
                    if (_bDisplayError)
                        DraviLix.RevitMessageBox.Show(EPShared.LocalRM.GetString("NoObject"), EPShared.LocalRM.GetString("Warning"), System.Windows.Forms.MessageBoxIcon.Warning);

                    //  The command was abort or messed up, so no selection
                    return false;
                }

                //  Confirm that an element was actually stored
                if (PickedReference != null && _Document.GetElement(PickedReference) != null)
                {
                    //  Initialize the return element set
                    _Elements = new ElementSet();

                    //  Store the current element in the return set
                    _Elements.Insert(_Document.GetElement(PickedReference));
                }
                else
                {
                    //  Display an error message
                    if (_bDisplayError)
                        DraviLix.RevitMessageBox.Show(EPShared.LocalRM.GetString("NoObject"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);

                    //  The command was abort or messed up, so no selection
                    return false;
                }
            }
            else if (_PickMethod == PickMethod.PickObjects)
            {
                Autodesk.Revit.DB.Reference PickedReference = null;

                // Picks repeat until the user cancels. Cancelling after at least one pick counts
                // as a normal finish and keeps what was gathered.
                try
                {
                    //  Flag that describes the end of a command loop
                    bool bPickMore = true;

                    // Each pick takes one element, and the loop ends on a null result or on the
                    // cancel exception.
                    while (bPickMore)
                    {
                        //  Use the PickObject command only
                        PickedReference = UIDoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, _strPrompt);

                        //  Check for success
                        if (PickedReference != null && _Document.GetElement(PickedReference) != null)
                        {
                            // An incoming set is appended to, not replaced, so any elements passed
                            // in stay in the result.
                            if (_Elements == null)
                                _Elements = new ElementSet();

                            //  Store the current element in the return set
                            _Elements.Insert(_Document.GetElement(PickedReference));
                        }
                        else
                        {
                            //  Get out of the while loop because a null value has been found
                            bPickMore = false;
                        }
                    }
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException ex)
                {
                    //  Was ElementSet ever Initialized? If so, something was added to it
                    if (_Elements == null || _Elements.Size == 0)
                    {
                        //  Display an error message
                        if (_bDisplayError)
                            DraviLix.RevitMessageBox.Show(EPShared.LocalRM.GetString("NoObject"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);

                        //  The command was abort or messed up, so no selection
                        return false;
                    }
                }

                //  Was ElementSet Initialized?
                if (_Elements == null || _Elements.Size == 0)
                {
                    //  Display an error message
                    if (_bDisplayError)
                        DraviLix.RevitMessageBox.Show(EPShared.LocalRM.GetString("NoObject"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);

                    //  The command was abort or messed up, so no selection
                    return false;
                }
            }
            else if (_PickMethod == PickMethod.WindowSelect)
            {
                //  Ask the user for the selection
                IList<Element> PickedElements = null;

                // A rectangle that catches nothing returns an empty list, and that is reported
                // like a cancel.
                try
                {
                    PickedElements = UIDoc.Selection.PickElementsByRectangle(_strPrompt);
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException ex)
                {
                    //  Display an error message
                    if (_bDisplayError)
                        DraviLix.RevitMessageBox.Show(EPShared.LocalRM.GetString("NoObject"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);

                    //  The command was abort or messed up, so no selection
                    return false;
                }

                //  Confirm that an element was actually stored
                if (PickedElements != null && PickedElements.Count > 0)
                {
                    //  Initialize the return element set
                    _Elements = new ElementSet();

                    //  Cycle through the return value and store them in the Element Set
                    for (int i = 0; i < PickedElements.Count; i++)
                    {
                        //  Store the current element in the return set
                        _Elements.Insert(PickedElements[i]);
                    }
                }
                else
                {
                    //  Display an error message
                    if (_bDisplayError)
                        DraviLix.RevitMessageBox.Show(EPShared.LocalRM.GetString("NoObject"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);

                    //  The command was abort or messed up, so no selection
                    return false;
                }
            }

            //  Clean up the Selection class
            UIDoc.Selection.Dispose();

            // This is reached only when a selection was stored. Every failure path returns false
            // earlier.
            return true;
        }

        /// <summary>
        /// Asks the user to pick a point in the project.
        /// </summary>
        public static bool GetPointFromProject(Autodesk.Revit.DB.Document _Document, string _strPrompt, ref Eps_Point _Point, bool _bDisplayError)
        {
            // On an access violation, a message is shown and the method still returns true,
            // leaving _Point at its prior value.
            try
            {
                //  Get the current document
                Autodesk.Revit.UI.UIDocument UIDoc = new Autodesk.Revit.UI.UIDocument(_Document);

                //  Ask the user to pick a point
                _Point = new Eps_Point(UIDoc.Selection.PickPoint(_strPrompt));
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException ex)
            {
                if (_bDisplayError)
                    DraviLix.RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPointPickedMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                // A cancelled point pick returns false, and the caller keeps its old point.
                return false;
            }
            catch (AccessViolationException ex)
            {
                DraviLix.RevitMessageBox.Show("Install Update 1 for Revit 2011.", EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
            }

            return true;
        }


        /// <summary>
        /// Picks a Leg side and determines the correct orientation
        /// </summary>
        public static bool PickSideLeg(Autodesk.Revit.DB.Document _Document, Eps_Leg _CurrentLeg, ref bool _UseRightSide)
        {
            //  Send the generic command with a specific prompt
            return PickSideLeg(_Document, _CurrentLeg, ref _UseRightSide, EPShared.LocalRM.GetString("PickOffsetSideMessage"));
        }

        /// <summary>
        /// Picks a Leg side and determines the correct orientation
        /// </summary>
        public static bool PickSideLeg(Autodesk.Revit.DB.Document _Document, Eps_Leg _CurrentLeg, ref bool _UseRightSide, string _strPrompt)
        {
            //  Declare Local Variables
            Eps_Point EvaluationPoint = new Eps_Point();

            //  Get the current evaluation point from the user
            if (!RevitUtility.GetPointFromProject(_Document, _strPrompt, ref EvaluationPoint, true))
                return false;

            //  Declare Local Variables
            double dStation = 0;
            double dOffset = 0;

            //  Find the values
            RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(EvaluationPoint, _CurrentLeg, ref dStation, ref dOffset, true);

            //  Is the value greater than zero?
            if (RevitDefines.GT(dOffset, 0))
                _UseRightSide = true;
            else
                _UseRightSide = false;

            return true;
        }

        /// <summary>
        /// Picks a Line side and determines the correct orientation
        /// </summary>
        public static bool PickSideLine(Autodesk.Revit.DB.Document _Document, Eps_Line _CurrentLine, ref bool _UseRightSide)
        {
            //  Send the generic command with a specific prompt
            return PickSideLine(_Document, _CurrentLine, ref _UseRightSide, EPShared.LocalRM.GetString("PickOffsetSideMessage"));
        }

        /// <summary>
        /// Picks a Line side and determines the correct orientation
        /// </summary>
        public static bool PickSideLine(Autodesk.Revit.DB.Document _Document, Eps_Line _CurrentLine, ref bool _UseRightSide, string _strPrompt)
        {
            //  Declare Local Variables
            Eps_Point EvaluationPoint = new Eps_Point();

            //  Get the current evaluation point from the user
            if (!RevitUtility.GetPointFromProject(_Document, _strPrompt, ref EvaluationPoint, true))
                return false;

            //  Declare Local Variables
            double dStation = 0;
            double dOffset = 0;

            //  Find the values
            EPShared.eplGeoE_CalcStationOffsetAlongLine(EvaluationPoint, _CurrentLine, ref dStation, ref dOffset, 0);

            //  Is the value greater than zero?
            if (RevitDefines.GT(dOffset, 0))
                _UseRightSide = true;
            else
                _UseRightSide = false;

            return true;
        }

        /// <summary>
        /// Picks a Arc side and determines the correct orientation
        /// </summary>
        public static bool PickSideArc(Autodesk.Revit.DB.Document _Document, Eps_Arc _CurrentArc, ref bool _UseRightSide)
        {
            //  Send the generic command with a specific prompt
            return PickSideArc(_Document, _CurrentArc, ref _UseRightSide, EPShared.LocalRM.GetString("PickOffsetSideMessage"));
        }

        /// <summary>
        /// Picks a Arc side and determines the correct orientation
        /// </summary>
        public static bool PickSideArc(Autodesk.Revit.DB.Document _Document, Eps_Arc _CurrentArc, ref bool _UseRightSide, string _strPrompt)
        {
            //  Declare Local Variables
            Eps_Point EvaluationPoint = new Eps_Point();

            //  Get the current evaluation point from the user
            if (!RevitUtility.GetPointFromProject(_Document, _strPrompt, ref EvaluationPoint, true))
                return false;

            //  Declare Local Variables
            double dStation = 0;
            double dOffset = 0;

            //  Find the values
            EPShared.eplGeoE_CalcStationOffsetAlongArc(EvaluationPoint, _CurrentArc, ref dStation, ref dOffset, 0);

            //  Is the value greater than zero?
            if (RevitDefines.GT(dOffset, 0))
                _UseRightSide = true;
            else
                _UseRightSide = false;

            return true;
        }

        /// <summary>
        /// Breaks apart a Leg into two components
        /// </summary>
        public static bool BreakApartLeg(Autodesk.Revit.DB.Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, Eps_Leg _EvalLeg, ref Eps_Leg _FirstLeg, ref Eps_Leg _SecondLeg, ref bool _bPickFirstLeg, ref bool _bPickMiddleSegment, ref Eps_Point _PickedPoint, string _strPrompt)
        {
            //  Initialize the Reference variable to the other version of this command
            bool bReturnValue = BreakApartLeg(_Document, _TransactionContainer, _dCircleRadius, _EvalLeg, false, true, ref _FirstLeg, ref _SecondLeg, ref _bPickFirstLeg, ref _bPickMiddleSegment, false, _strPrompt, null);

            //  Initialize the Picked Point reference
            if (_FirstLeg != null)
            {
                // The first part comes back reversed, so its start is the picked split point. It
                // is then reversed again so it runs in the original direction of the leg.
                _PickedPoint = _FirstLeg.LegStartPnt;
                _FirstLeg = _FirstLeg.Reverse();
            }
            else if (_SecondLeg != null)
            {
                // When only the second part exists, the pick was at the leg start, and the leg
                // start is the picked point.
                _PickedPoint = _SecondLeg.LegStartPnt;
            }

            //  Return the result
            return bReturnValue;
        }
        /// <summary>
        /// This overload does the same as the one above, but it also passes exclude points so that
        /// already-used snaps are not offered again.
        /// </summary>
        public static bool BreakApartLeg(Autodesk.Revit.DB.Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, Eps_Leg _EvalLeg, ref Eps_Leg _FirstLeg, ref Eps_Leg _SecondLeg, ref bool _bPickFirstLeg, ref bool _bPickMiddleSegment, ref Eps_Point _PickedPoint, string _strPrompt, List<Eps_Point> _ExcludePoints)
        {
            //  Initialize the Reference variable to the other version of this command
            bool bReturnValue = BreakApartLeg(_Document, _TransactionContainer, _dCircleRadius, _EvalLeg, false, true, ref _FirstLeg, ref _SecondLeg, ref _bPickFirstLeg, ref _bPickMiddleSegment, false, _strPrompt, _ExcludePoints);

            //  Initialize the Picked Point reference
            if (_FirstLeg != null)
            {
                // The first part comes back reversed, so its start is the picked split point. It
                // is then reversed again so it runs in the original direction of the leg.
                _PickedPoint = _FirstLeg.LegStartPnt;
                _FirstLeg = _FirstLeg.Reverse();
            }
            else if (_SecondLeg != null)
            {
                // When only the second part exists, the pick was at the leg start, and the leg
                // start is the picked point.
                _PickedPoint = _SecondLeg.LegStartPnt;
            }

            //  Return the result
            return bReturnValue;
        }

        /// <summary>
        /// Breaks apart a Leg into two components
        /// </summary>
        public static bool BreakApartLeg(Autodesk.Revit.DB.Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, Eps_Leg _EvalLeg, bool _bPromptForDirection, ref Eps_Leg _FirstLeg, ref Eps_Leg _SecondLeg, ref bool _bPickFirstLeg, ref bool _bPickMiddleSegment)
        {
            //  Declare Local Variables
            string strPrompt = EPShared.LocalRM.GetString("PickStartingSideMessage");

            //  Send the lower level command with a specific prompt
            return RevitUtility.BreakApartLeg(_Document, _TransactionContainer, _dCircleRadius, _EvalLeg, _bPromptForDirection, false, ref _FirstLeg, ref _SecondLeg, ref _bPickFirstLeg, ref _bPickMiddleSegment, true, strPrompt, null);
        }

        /// <summary>
        /// Breaks apart a Leg into two components
        /// </summary>
        public static bool BreakApartLeg(Autodesk.Revit.DB.Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, Eps_Leg _EvalLeg, bool _bAllPromptForDirection, bool _bOnlyPromptMiddle, ref Eps_Leg _FirstLeg, ref Eps_Leg _SecondLeg, ref bool _bPickFirstLeg, ref bool _bPickMiddleSegment, bool _bDisplayError, string _strPrompt)
        {
            //  Send the lower level command with a NULL list
            return RevitUtility.BreakApartLeg(_Document, _TransactionContainer, _dCircleRadius, _EvalLeg, _bAllPromptForDirection, _bOnlyPromptMiddle, ref _FirstLeg, ref _SecondLeg, ref _bPickFirstLeg, ref _bPickMiddleSegment, _bDisplayError, _strPrompt, null);
        }

        /// <summary>
        /// Breaks apart a Leg into two components
        /// </summary>
        public static bool BreakApartLeg(Autodesk.Revit.DB.Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, Eps_Leg _EvalLeg, bool _bAllPromptForDirection, bool _bOnlyPromptMiddle, ref Eps_Leg _FirstLeg, ref Eps_Leg _SecondLeg, ref bool _bPickFirstLeg, ref bool _bPickMiddleSegment, bool _bDisplayError, string _strPrompt, List<Eps_Point> _ExcludePoints)
        {
            //  Declare Local Variables
            Eps_Leg CurLeg = null;
            // The snaps are, in order: the leg start, then for each segment its midpoint followed
            // by its end point. The split logic below matches the picked point against these same
            // midpoints and end points.
            Eps_Leg tempLeg = null;
            Eps_Point tempPoint = new Eps_Point();
            bool bReturnValue = false;
            bool bIncludeInFirstLeg = false;
            double dArcLength = 0;

            //  Initialize the Local List
            List<Eps_Point> ListOfSnaps = new List<Eps_Point>();

            //  Add the firsty point on the line
            ListOfSnaps.Add(_EvalLeg.LegStartPnt);

            //  Initialize the Legs
            CurLeg = _EvalLeg;

            //  Cycle through the eval Leg and add the needed points
            while (CurLeg != null)
            {
                //  Interogate the Leg for its type
                if (CurLeg.Line != null)
                {
                    //  Add the MidPoint Snap to the list
                    EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(CurLeg.Line.StartPnt, CurLeg.Line.EndPnt, ref tempPoint);
                    ListOfSnaps.Add(tempPoint);

                    //  Add the ENdPoint Snap to the list
                    ListOfSnaps.Add(CurLeg.Line.EndPnt);
                }
                else if (CurLeg.Arc != null)
                {
                    //  Add the MidPoint Snap to the list
                    dArcLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(CurLeg.Arc.Radius, CurLeg.Arc.Delta);
                    // The arc midpoint lies at half the arc length along the arc with zero offset.
                    // For example, a radius of 10 and a delta of π/2 give a length of about 15.7,
                    // so the station is about 7.85.
                    EPShared.eplGeoE_FindStaOffPointAlongArc(CurLeg.Arc, dArcLength / 2, 0, ref tempPoint);
                    ListOfSnaps.Add(tempPoint);

                    //  Add the ENdPoint Snap to the list
                    ListOfSnaps.Add(CurLeg.Arc.EndPnt);
                }

                //  Move to the next segment of the Leg
                CurLeg = CurLeg.Next;
            }

            //  Initialize the Circle Radius (if it's too big see anything)
            double dDummy = 0;
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_EvalLeg.LegStartPnt, _EvalLeg.LegEndPnt, ref dDummy);
            if (!RevitDefines.EQ(dDummy, 0))
            {
                // Clamps the circle radius to a tenth of the straight start-to-end distance so the
                // pick circles stay visible on short legs. For example, a 30-unit run caps a
                // 5-unit radius at 3. It is skipped when the ends coincide, which happens on a
                // closed leg.
                if (_dCircleRadius > dDummy / 10)
                    _dCircleRadius = dDummy / 10;
            }

            //  Take the ExcludePoints list and pare the main list down
            if (_ExcludePoints != null && _ExcludePoints.Count > 0 && ListOfSnaps.Count > 0)
            {
                //  Create a Local List of these points
                List<Eps_Point> tempPoints = new List<Eps_Point>();

                //  Move the points from the output list to free this list up
                tempPoints.AddRange(_ExcludePoints);

                //  Cycle through the containing points list and begin paring it down
                for (int i = ListOfSnaps.Count - 1; i >= 0; i--)
                {
                    for (int j = tempPoints.Count - 1; j >= 0; j--)
                    {
                        // Each exclude point removes at most one matching snap and is then used
                        // up, so two snaps sharing a location need two exclude points before both
                        // go. Both lists are walked backwards so that RemoveAt does not shift the
                        // indexes still to be visited.
                        if (EPShared.eplGeoE_ArePntsDuplicates2D(ListOfSnaps[i], tempPoints[j]))
                        {
                            // Removing from the end of the list first keeps the lower indexes
                            // valid for the outer loop.
                            ListOfSnaps.RemoveAt(i);
                            tempPoints.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            //  Declare Local Variables
            Eps_Point tempDist = new Eps_Point();

            //  Ask the user where he wants to split the Leg string
            if (PickSide(_Document, _TransactionContainer, _dCircleRadius, ListOfSnaps, ref tempDist, null, _bDisplayError, _strPrompt))
            {
                //  Reset the middle segment flag
                _bPickMiddleSegment = false;

                //  Flag the condition whether thi sworks or not
                bReturnValue = true;

                //  Decide whether copy the whole leg into one side or not
                if (EPShared.eplGeoE_ArePntsDuplicates2D(_EvalLeg.LegStartPnt, tempDist))
                {
                    //  Copy the whole leg into the Second param
                    _SecondLeg = _EvalLeg;

                    //  Define the parameter
                    _FirstLeg = null;

                    //  Set the Pick First Leg parameter
                    _bPickFirstLeg = false;

                    //  Finish the command
                    return true;
                }
                else if (EPShared.eplGeoE_ArePntsDuplicates2D(_EvalLeg.LegEndPnt, tempDist))
                {
                    //  Define the parameter
                    _SecondLeg = null;

                    //  Copy the whole leg into the First param
                    _FirstLeg = _EvalLeg.Reverse();

                    //  Set the Pick First Leg parameter
                    _bPickFirstLeg = true;

                    //  Finish the command
                    return true;
                }

                //  Initialize the local leg
                CurLeg = _EvalLeg;

                //  Cycle through the Leg and extract the needed components
                while (CurLeg != null)
                {
                    //  Determine which Leg type is defined
                    if (bIncludeInFirstLeg)
                    {
                        //  Copy the current Leg into the Primary Set
                        if (_SecondLeg == null)
                            _SecondLeg = Eps_Leg.SingleLeg(CurLeg);
                        else
                            _SecondLeg.Last.Next = Eps_Leg.SingleLeg(CurLeg);
                    }
                    else if (CurLeg.Line != null)
                    {
                        //  Compute the MidPoint of the line
                        RevitGeometry.eplGeoE_CalcMidPointBetweenTwoPoints3D(CurLeg.Line.StartPnt, CurLeg.Line.EndPnt, ref tempPoint);

                        //  Is this the point that needs split?
                        if (EPShared.eplGeoE_ArePntsDuplicates2D(tempPoint, tempDist))
                        {
                            //  Set the flag for the out going method
                            _bPickMiddleSegment = true;

                            //  Flag the second leg set
                            bIncludeInFirstLeg = true;

                            //  Create the second line segment
                            tempLeg = new Eps_Leg();
                            // A line picked at its midpoint becomes two lines that meet at the
                            // midpoint. Both keep the element of the original segment.
                            tempLeg.Line = new Eps_Line();
                            tempLeg.Line.StartPnt = CurLeg.Line.StartPnt;
                            tempLeg.Line.EndPnt = tempPoint;
                            tempLeg.Element = CurLeg.Element;

                            //  Copy the current Leg into the Primary Set
                            if (_FirstLeg == null)
                                _FirstLeg = Eps_Leg.SingleLeg(tempLeg);
                            else
                                _FirstLeg.Last.Next = Eps_Leg.SingleLeg(tempLeg);

                            //  Create the second line segment
                            tempLeg = new Eps_Leg();
                            tempLeg.Line = new Eps_Line();
                            tempLeg.Line.StartPnt = tempPoint;
                            tempLeg.Line.EndPnt = CurLeg.Line.EndPnt;
                            tempLeg.Element = CurLeg.Element;

                            //  Copy the current Leg into the Primary Set
                            if (_SecondLeg == null)
                                _SecondLeg = Eps_Leg.SingleLeg(tempLeg);
                            else
                                _SecondLeg.Last.Next = Eps_Leg.SingleLeg(tempLeg);
                        }
                        else
                        {
                            //  Copy the current Leg into the secondary Set
                            if (_FirstLeg == null)
                                _FirstLeg = Eps_Leg.SingleLeg(CurLeg);
                            else
                                _FirstLeg.Last.Next = Eps_Leg.SingleLeg(CurLeg);

                            //  Flag satisfaction before the next Leg is selected
                            if (EPShared.eplGeoE_ArePntsDuplicates2D(CurLeg.Line.EndPnt, tempDist))
                                bIncludeInFirstLeg = true;
                        }
                    }
                    else if (CurLeg.Arc != null)
                    {
                        //  Compute the MidPoint of the Arc
                        dArcLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(CurLeg.Arc.Radius, CurLeg.Arc.Delta);
                        // This recomputes the same arc midpoint that was offered as a snap, so the
                        // 2D duplicate test can match the pick.
                        EPShared.eplGeoE_FindStaOffPointAlongArc(CurLeg.Arc, dArcLength / 2, 0, ref tempPoint);

                        //  Modify the MidPoint due to stalene
                        tempPoint.z = CurLeg.Arc.RadiusPnt.z;

                        //  Is this the point that needs split?
                        if (EPShared.eplGeoE_ArePntsDuplicates2D(tempPoint, tempDist))
                        {
                            //  Set the flag for the out going method
                            _bPickMiddleSegment = true;

                            //  Flag the second leg set
                            bIncludeInFirstLeg = true;

                            //  Create the Arc Segment
                            tempLeg = new Eps_Leg();
                            // Each half keeps the radius and centre of the original arc, and half
                            // of its delta, so the two halves together span the whole arc.
                            tempLeg.Arc = new Eps_Arc(CurLeg.Arc);
                            tempLeg.Arc.Delta = CurLeg.Arc.Delta / 2;
                            tempLeg.Arc.StartPnt = CurLeg.Arc.StartPnt;
                            tempLeg.Arc.EndPnt = tempPoint;
                            tempLeg.Element = CurLeg.Element;


                            //  Copy the current Leg into the Primary Set
                            if (_FirstLeg == null)
                                _FirstLeg = Eps_Leg.SingleLeg(tempLeg);
                            else
                                _FirstLeg.Last.Next = Eps_Leg.SingleLeg(tempLeg);

                            //  Create the second Arc Segment
                            tempLeg = new Eps_Leg();
                            tempLeg.Arc = new Eps_Arc(CurLeg.Arc);
                            tempLeg.Arc.Delta = CurLeg.Arc.Delta / 2;
                            tempLeg.Arc.StartPnt = tempPoint;
                            tempLeg.Arc.EndPnt = CurLeg.Arc.EndPnt;
                            tempLeg.Element = CurLeg.Element;

                            //  Copy the current Leg into the Primary Set
                            if (_SecondLeg == null)
                                _SecondLeg = Eps_Leg.SingleLeg(tempLeg);
                            else
                                _SecondLeg.Last.Next = Eps_Leg.SingleLeg(tempLeg);
                        }
                        else
                        {
                            //  Copy the current Leg into the secondary Set
                            if (_FirstLeg == null)
                                _FirstLeg = Eps_Leg.SingleLeg(CurLeg);
                            else
                                _FirstLeg.Last.Next = Eps_Leg.SingleLeg(CurLeg);

                            //  Flag satisfaction before the next Leg is selected
                            if (EPShared.eplGeoE_ArePntsDuplicates2D(CurLeg.Arc.EndPnt, tempDist))
                                bIncludeInFirstLeg = true;
                        }
                    }

                    //  Increment the loop
                    CurLeg = CurLeg.Next;
                }

                //  This step is germaine to user selection (they always create the beginning selection)
                if (_FirstLeg != null)
                {
                    //  Flip the First Leg around (User picked the beginning)
                    _FirstLeg = _FirstLeg.Reverse();

                    //  We are only calling for more feedback during processing
                    //  If the user asked for direction or for direction on a middle segment
                    if (_bAllPromptForDirection || (_bOnlyPromptMiddle && _bPickMiddleSegment == true))
                    {
                        // A direction can only be chosen when both sides exist. Otherwise the
                        // result from the split pick stands.
                        if (_SecondLeg != null)
                        {
                            //  Declare Local Variables
                            Eps_Point FirstLegPoint = new Eps_Point();
                            Eps_Point SecondLegPoint = new Eps_Point();
                            double dFirstLegDirection = 0;
                            double dSecondLegDirection = 0;

                            //  Confirm penetrations can be computed
                            if (FindDistPointAndDirectionAlongLeg(_FirstLeg, _dCircleRadius, ref FirstLegPoint, ref dFirstLegDirection) && FindDistPointAndDirectionAlongLeg(_SecondLeg, _dCircleRadius, ref SecondLegPoint, ref dSecondLegDirection))
                                return PickDirection(_Document, _TransactionContainer, _dCircleRadius * 2, FirstLegPoint, dFirstLegDirection, SecondLegPoint, dSecondLegDirection, ref _bPickFirstLeg);
                        }
                    }
                }
            }

            //  Return the result of this command
            return bReturnValue;
        }

        /// <summary>
        /// Removes a Leg section from the Eval Leg
        /// </summary>
        public static bool RemoveLegFromLegList(Autodesk.Revit.DB.Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, Eps_Leg _EvalLeg, ref Eps_Leg _ReturnLeg, bool _bDisplayError, string _strPrompt)
        {
            //  Declare Local Variables
            Eps_Leg CurLeg = null;
            Eps_Leg tempLeg = null;
            Eps_Point tempPoint = new Eps_Point();
            bool bReturnValue = false;
            bool bIncludeInFirstLeg = false;
            // The first line segment after the one ending at the pick has already been merged into
            // a bridging line, so it must be skipped.
            bool bSkipNextLeg = false;
            double dArcLength = 0;

            //  Initialize the Local List
            List<Eps_Point> ListOfSnaps = new List<Eps_Point>();

            //  Add the firsty point on the line
            if (_EvalLeg.Line != null)
                ListOfSnaps.Add(_EvalLeg.Line.StartPnt);

            //  Initialize the Legs
            CurLeg = _EvalLeg;

            //  Cycle through the eval Leg and add the needed points
            while (CurLeg != null)
            {
                //  Interogate the Leg for its type
                if (CurLeg.Line != null)
                {
                    //  Only add these if the first segment was an Arc
                    //  That is the only time we are missing the EndPnt
                    if (CurLeg.Next == null || CurLeg.Next.Line != null)
                        ListOfSnaps.Add(CurLeg.Line.EndPnt);
                }
                else if (CurLeg.Arc != null)
                {
                    //  Add the MidPoint Snap to the list
                    dArcLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(CurLeg.Arc.Radius, CurLeg.Arc.Delta);
                    EPShared.eplGeoE_FindStaOffPointAlongArc(CurLeg.Arc, dArcLength / 2, 0, ref tempPoint);
                    ListOfSnaps.Add(tempPoint);
                }

                //  Move to the next segment of the Leg
                CurLeg = CurLeg.Next;
            }

            //  Initialize the Circle Radius (if it's too big see anything)
            double dDummy = 0;
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_EvalLeg.LegStartPnt, _EvalLeg.LegEndPnt, ref dDummy);
            if (!RevitDefines.EQ(dDummy, 0))
            {
                // Clamps the circle radius to a tenth of the straight start-to-end distance. For
                // example, 30 units caps it at 3. It is skipped when start and end coincide, as on
                // a closed leg, because a zero cap would shrink the circles to nothing.
                if (_dCircleRadius > dDummy / 10)
                    _dCircleRadius = dDummy / 10;
            }

            //  Declare Local Variables
            Eps_Point tempDist = new Eps_Point();

            //  Ask the user where on the Leg string should be removed
            if (PickSide(_Document, _TransactionContainer, _dCircleRadius, ListOfSnaps, ref tempDist, null, _bDisplayError, _strPrompt))
            {
                //  Flag the condition whether thi sworks or not
                bReturnValue = true;

                //  Decide whether copy the whole leg into one side or not
                if (EPShared.eplGeoE_ArePntsDuplicates2D(_EvalLeg.LegStartPnt, tempDist))
                {
                    //  The calling method wants to know what the removed Leg looks like to create Tap areas
                    //  We have to cut off the front of the Leg
                    if (_EvalLeg.Next != null)
                    {
                        // An open leg picked at its start just drops the first segment. A closed
                        // leg instead gets its last segment redirected to the new start, so the
                        // ring stays closed.
                        if (!_EvalLeg.IsLegClosed())
                        {
                            //  Create the copy region
                            _ReturnLeg = Eps_Leg.CopyLeg(_EvalLeg.Next);
                        }
                        else
                        {
                            //  Copy the leg into the return value to close off the leg
                            CurLeg = _EvalLeg.Next;

                            //  Create a straight copy first
                            while (CurLeg.Next != null)
                            {
                                //  Copy the current Leg into the Primary Set
                                if (_ReturnLeg == null)
                                    _ReturnLeg = Eps_Leg.SingleLeg(CurLeg);
                                else
                                    _ReturnLeg.Last.Next = Eps_Leg.SingleLeg(CurLeg);

                                //  Move forward in the Leg
                                CurLeg = CurLeg.Next;
                            }

                            //  Close the loop for the last segment
                            if (CurLeg != null)
                            {
                                //  Declaste Local Variables
                                tempLeg = new Eps_Leg();

                                //  Create a line segment
                                if (CurLeg.Line != null)
                                {
                                    //  Create a line segment
                                    tempLeg.Line = new Eps_Line();

                                    //  Initialize the line segment
                                    tempLeg.Line.StartPnt = CurLeg.Line.StartPnt;
                                    // The last segment is re-ended at the new start point to close
                                    // the ring without the removed first segment.
                                    tempLeg.Line.EndPnt = _EvalLeg.Next.LegStartPnt;
                                }
                                else if (CurLeg.Arc != null)
                                {
                                    //  Create an arc segment
                                    tempLeg.Arc = new Eps_Arc(CurLeg.Arc);

                                    //  Initialize the arc segment
                                    tempLeg.Arc.EndPnt = _EvalLeg.Next.LegStartPnt;
                                }

                                //  Copy the current Leg into the Primary Set
                                if (_ReturnLeg == null)
                                    _ReturnLeg = Eps_Leg.SingleLeg(tempLeg);
                                else
                                    _ReturnLeg.Last.Next = Eps_Leg.SingleLeg(tempLeg);
                            }
                        }
                    }

                    //  Leave the whole leg alone and finish the command
                    return true;
                }


                //  Initialize the local leg
                CurLeg = _EvalLeg;

                //  Cycle through the Leg and extract the needed components
                for (; CurLeg != null; CurLeg = CurLeg.Next)
                {
                    //  Skip the processing because an Arc + Line is being used and in the prior processing, 
                    //  we created a new Line beyond the existing one
                    if (bSkipNextLeg)
                    {
                        //  Flip the Flag
                        bSkipNextLeg = false;
                    }
                    else
                    {
                        //  Determine which Leg type is defined
                        if (!bIncludeInFirstLeg)
                        {
                            //  Interogate the Leg for its type
                            if (CurLeg.Line != null)
                            {
                                //  Do the leg points coincide?
                                if (EPShared.eplGeoE_ArePntsDuplicates2D(CurLeg.Line.EndPnt, tempDist))
                                {
                                    //  Flip the bool to start including elements
                                    bIncludeInFirstLeg = true;

                                    //  This is the orientation thats supposed to skip to the next line,
                                    //  because this one is the end of the current element
                                    //  and the next element is the start of the next element

                                    //  But, if one of the Lines has been converted to an arc, then we are 
                                    //  gonna run into an issue, because the Line Is First + Line Second + Arc, have
                                    //  to be converted into (Line is First + remains of Line 2) + Line New + Arc

                                    //  So if the 2nd element of a double line series, then do this step again
                                    if (CurLeg.Next != null && CurLeg.Next.Line != null)
                                    {
                                        //  Flip the skip bool to avoid unintended consequences of not being modified
                                        bSkipNextLeg = true;

                                        //  Create the new line segment
                                        tempLeg = new Eps_Leg();
                                        tempLeg.Line = new Eps_Line();
                                        tempLeg.Line.StartPnt = CurLeg.Line.StartPnt;
                                        // Removing the shared vertex of two consecutive lines
                                        // replaces both of them with a single straight line from
                                        // the first start to the second end.
                                        tempLeg.Line.EndPnt = CurLeg.Next.Line.EndPnt;

                                        //  Copy the current Leg into the Primary Set
                                        if (_ReturnLeg == null)
                                            _ReturnLeg = Eps_Leg.SingleLeg(tempLeg);
                                        else
                                            _ReturnLeg.Last.Next = Eps_Leg.SingleLeg(tempLeg);
                                    }

                                    //  The current Leg is removed
                                    continue;
                                }
                            }
                            else if (CurLeg.Arc != null)
                            {
                                //  Compute the MidPoint of the Arc
                                dArcLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(CurLeg.Arc.Radius, CurLeg.Arc.Delta);
                                EPShared.eplGeoE_FindStaOffPointAlongArc(CurLeg.Arc, dArcLength / 2, 0, ref tempPoint);

                                //  Modify the MidPoint due to stalene
                                tempPoint.z = CurLeg.Arc.RadiusPnt.z;

                                //  Is this the point that contains the Pick Point?
                                if (EPShared.eplGeoE_ArePntsDuplicates2D(tempPoint, tempDist))
                                {
                                    //  Flip the bool to start including elements
                                    bIncludeInFirstLeg = true;

                                    //  Create the new line segment
                                    tempLeg = new Eps_Leg();
                                    tempLeg.Line = new Eps_Line();
                                    tempLeg.Line.StartPnt = CurLeg.Arc.StartPnt;
                                    // An arc picked at its midpoint is replaced by its chord.
                                    tempLeg.Line.EndPnt = CurLeg.Arc.EndPnt;

                                    //  Copy the current Leg into the Primary Set
                                    if (_ReturnLeg == null)
                                        _ReturnLeg = Eps_Leg.SingleLeg(tempLeg);
                                    else
                                        _ReturnLeg.Last.Next = Eps_Leg.SingleLeg(tempLeg);

                                    //  The current Arc is replaced by the line
                                    continue;
                                }
                            }
                        }

                        //  Create leg segements and jettison others
                        if (_ReturnLeg == null)
                            _ReturnLeg = Eps_Leg.SingleLeg(CurLeg);
                        else
                            _ReturnLeg.Last.Next = Eps_Leg.SingleLeg(CurLeg);
                    }
                }
            }

            return bReturnValue;
        }

        /// <summary>
        /// Finds the point at a distance along the Leg and the direction of the Leg there
        /// </summary>
        private static bool FindDistPointAndDirectionAlongLeg(Eps_Leg _EvalLeg, double _dDistance, ref Eps_Point _FindPoint, ref double _dDirection)
        {
            //  Declare Local Variables
            _dDirection = 0;
            Eps_Leg CurLeg = null;
            double dSegLength = 0;

            //  Cycle thru the Leg string
            CurLeg = _EvalLeg;
            while (CurLeg != null)
            {
                //  Determine the type of leg
                if (CurLeg.Line != null)
                {
                    //  Get the horizontal distance first
                    EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(CurLeg.Line.StartPnt, CurLeg.Line.EndPnt, ref dSegLength);

                    //  Does the distance fit it the hunk
                    if (_dDistance < dSegLength)
                    {
                        //  Compute the direction of the Leg
                        EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(CurLeg.Line.StartPnt, CurLeg.Line.EndPnt, ref _dDirection);

                        //  Find the new start point 
                        EPShared.eplGeoE_CalcPolarToXY(CurLeg.Line.StartPnt, EPShared.eplGeoE_NormalizeRadians(_dDirection), _dDistance, ref _FindPoint);

                        //  Break the loop and finish the command
                        return true;
                    }
                    else
                    {
                        //  Subtract the distance from the point path
                        _dDistance -= dSegLength;
                    }
                }
                else if (CurLeg.Arc != null)
                {
                    //  Get the length of the Arc directly
                    dSegLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(CurLeg.Arc.Radius, CurLeg.Arc.Delta);

                    //  Does the distance fit it the hunk
                    if (_dDistance < dSegLength)
                    {
                        //  Find the new start point 
                        EPShared.eplGeoE_FindStaOffPointAlongArc(CurLeg.Arc, _dDistance, 0, ref _FindPoint);

                        //  Calculate the Tangent direction
                        EPShared.eplGeoE_CalcTangentDirOfArc(_FindPoint, CurLeg.Arc.RadiusPnt, CurLeg.Arc.Direction, ref _dDirection);

                        //  Break the loop and finish the command
                        return true;
                    }
                    else
                    {
                        //  Subtract the distance from the point path
                        _dDistance -= dSegLength;
                    }
                }

                //  Increment the command
                CurLeg = CurLeg.Next;
            }

            //  Default return value
            return false;
        }
    }
}
