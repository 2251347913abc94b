/*
 * Finds the mass family template a task needs, turns the program's line, arc and leg geometry into
 * Revit model or detail curves, and changes element or category visibility across the document's
 * views. The template search tries a type-specific setting first, then a generic setting, then a
 * folder search under the family template path, then the Revit ini file, and finally a file
 * picker, and it stores the result back into settings. The curve builders flatten each input to
 * the Z of the sketch plane's origin. When Revit rejects that plane, they retry on a horizontal
 * plane through the same origin. The view helpers share one filter: views with a generating level,
 * section views, and 3D views whose crop box, origin or sketch plane is non-null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using ADWindows = Autodesk.Windows;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace DraviLix
{
    public partial class RevitUtility
    {
        /// <summary>
        /// Writes the template path for _CurID into _strTemplateFileName, and for Street and Pipe
        /// also writes a companion path into _strAdditionalTemplateFileName. Returns true once a
        /// path has been chosen. _bIssueWarning decides whether message boxes and the file picker
        /// can appear; without it, a failed search returns false quietly. Earlier attempts in the
        /// search can change the ref strings, so callers should check the return value before they
        /// use them.
        /// </summary>
        public static Boolean FindMassTemplateFileName(Document _Document, IxnelixID _CurID, ref String _strTemplateFileName, ref String _strAdditionalTemplateFileName, Boolean _bIssueWarning)
        {
            Boolean bFound = false;
            String strPropertyName = String.Empty;
            String strAdditinalPropertyName = String.Empty;

            // Maps the ID to its own setting name. Street and Pipe also get a second setting name
            // for their companion template (curb and structure). IDs not listed here leave both
            // names empty.
            switch (_CurID)
            {
                case IxnelixID.Street:
                    strPropertyName = "StreetMassTemplateFileName";
                    strAdditinalPropertyName = "CurbMassTemplateFileName";
                    break;
                case IxnelixID.Sidewalk:
                    strPropertyName = "SidewalkMassTemplateFileName";
                    break;
                case IxnelixID.RetainingWall:
                    strPropertyName = "RetainingWallMassTemplateFileName";
                    break;
                case IxnelixID.Curb:
                    strPropertyName = "CurbMassTemplateFileName";
                    break;
                case IxnelixID.Pipe:
                    strPropertyName = "PipeMassTemplateFileName";
                    strAdditinalPropertyName = "StructureMassTemplateFileName";
                    break;
                case IxnelixID.Structure:
                    strPropertyName = "StructureMassTemplateFileName";
                    break;

            }

            // First choice is the type-specific setting, and it counts only if the lookup succeeds
            // and the file still exists on disk. A stale path in settings therefore falls through
            // to the later searches.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting(strPropertyName, ref _strTemplateFileName) || !File.Exists(_strTemplateFileName))
            {
                String strGenericProperty = String.Empty;
                strGenericProperty = "MassTemplateFileName";

                // For IDs without a specific setting, the generic name becomes the key that the
                // final result is stored under.
                if (strPropertyName == String.Empty)
                {
                    strPropertyName = strGenericProperty;
                }

                // Second choice is the shared generic setting, with the same existence check.
                if (!ApplicationUtility.Settings.eplSetE_GetSetting(strGenericProperty, ref _strTemplateFileName) || !File.Exists(_strTemplateFileName))
                {
                    if (_Document != null)
                    {
                        String strTemplateFile = String.Empty;
                        String strTemplateFolder = String.Empty;
                        String strFamilyTemplatePath = _Document.Application.FamilyTemplatePath;

                        if (!String.IsNullOrEmpty(strFamilyTemplatePath))
                        {
                            // Runs two passes over the same container folder. Pass 0 searches for
                            // the folder name taken from the string table. Pass 1 searches for the
                            // plain folder name "Imperial" or "Metric".
                            for (int i = 0; i < 2; i++)
                            {
                                DirectoryInfo diFamilyTempPath = new DirectoryInfo(strFamilyTemplatePath);
                                DirectoryInfo diContainerFolder = null;

                                // The search root is two levels above the family template path.
                                // For example, X\A\B gives X. If either parent is missing, the
                                // container stays null and the pass does nothing.
                                if (diFamilyTempPath.Parent != null)
                                {
                                    diContainerFolder = diFamilyTempPath.Parent.Parent;
                                }

                                // Let's get the file name first
                                if (diContainerFolder != null)
                                {
                                    // The document's display unit system picks the template file
                                    // and folder. Unit systems other than imperial and metric
                                    // leave both names unset.
                                    if (_Document.DisplayUnitSystem == DisplayUnit.IMPERIAL)
                                    {
                                        // The file name is fixed on the first pass and kept for
                                        // the second, so between passes only the folder name
                                        // changes.
                                        if (strTemplateFile == String.Empty)
                                        {
                                            strTemplateFile = ApplicationUtility.GetString("MassImperialTemplate") + ".rft";
                                        }

                                        if (i == 0)
                                        {
                                            strTemplateFolder = ApplicationUtility.GetString("ENU-ImperialTemplateFolderName");
                                        }
                                        else if (i == 1)
                                        {
                                            strTemplateFolder = "Imperial";
                                        }
                                    }
                                    else if (_Document.DisplayUnitSystem == DisplayUnit.METRIC)
                                    {
                                        if (strTemplateFile == String.Empty)
                                        {
                                            strTemplateFile = ApplicationUtility.GetString("MassMetricTemplate") + ".rft";
                                        }

                                        if (i == 0)
                                        {
                                            strTemplateFolder = ApplicationUtility.GetString("ENU-MetricTemplateFolderName");
                                        }
                                        else if (i == 1)
                                        {
                                            strTemplateFolder = "Metric";
                                        }
                                    }

                                    // Searches every subfolder of the container for folders with
                                    // the chosen name, then every file beneath each match. The
                                    // first match in enumeration order wins.
                                    if (diContainerFolder.Exists)
                                    {
                                        try
                                        {
                                            DirectoryInfo[] dis = diContainerFolder.GetDirectories(strTemplateFolder, SearchOption.AllDirectories);
                                            foreach (DirectoryInfo di in dis)
                                            {
                                                FileInfo[] _fis = di.GetFiles(strTemplateFile, SearchOption.AllDirectories);
                                                foreach (FileInfo fi in _fis)
                                                {
                                                    if (fi.Exists)
                                                    {
                                                        _strTemplateFileName = fi.FullName;
                                                        bFound = true;
                                                        break;
                                                    }
                                                }

                                                // Leaves the directory loop as soon as the inner
                                                // file loop has found a match.
                                                if (bFound)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        catch (UnauthorizedAccessException)
                                        {
                                            // catch "Access to the path 'C:\Program Files\Autodesk\Revit Architecture 2012\Family Templates\ENU\Metric Default Templates\Family Templates\Metric' is denied."
                                            continue;
                                        }
                                        catch (System.IO.DirectoryNotFoundException)
                                        {
                                            // A folder that cannot be read or no longer exists
                                            // ends the current pass. The next pass then runs, so
                                            // the whole lookup does not fail.
                                            continue;
                                        }
                                    }
                                }

                                // A match in pass 0 skips pass 1.
                                if (bFound)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // Third choice is the Revit ini file, read as ASCII. It is opened with
                    // ReadWrite sharing so it can be read while another process holds it open.
                    if (!bFound)
                    {
                        String strLine = String.Empty;
                        String strTempLine = String.Empty;

                        Int32 iEqualSignAt = -1;
                        // A missing ini file ends the lookup with false. The file picker and the
                        // settings write-back are both skipped.
                        if (!File.Exists(ApplicationUtility.RevitIniFilename))
                        {
                            if (_bIssueWarning)
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("RevitINIFileMissingMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Exclamation);
                            }

                            return false;
                        }


                        Stream s = new FileStream(ApplicationUtility.RevitIniFilename, FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite);
                        StreamReader sr = new StreamReader(s, System.Text.Encoding.ASCII);

                        // Two kinds of ini line are handled. The first is a line containing the
                        // family template path key. The second is a line equal, ignoring case, to
                        // the content-installed section name; after that line, the lines that
                        // follow are scanned for template cab entries.
                        while ((strLine = sr.ReadLine()) != null)
                        {
                            if (strLine.Contains(ApplicationUtility.GetString("FamilyTemplatePath")))
                            {
                                String strRevitTemplateDirectory = String.Empty;

                                // Find the equal sign first and update strRevitTemplateDirectory
                                iEqualSignAt = strLine.IndexOf('=');
                                // Takes everything after the first '=' as the directory, adds a
                                // trailing backslash if it lacks one, then appends the conceptual
                                // mass folder and another backslash. For example, key=D:\T becomes
                                // D:\T\, then that folder, then \. If '=' is missing or is the
                                // last character, the directory stays empty and the candidate is
                                // just the template name.
                                if (iEqualSignAt >= 0)
                                {
                                    if (iEqualSignAt < (strLine.Length - 1))
                                    {
                                        strRevitTemplateDirectory = strLine.Substring(iEqualSignAt + 1);

                                        if (!strRevitTemplateDirectory.EndsWith("\\"))
                                        {
                                            strRevitTemplateDirectory += "\\";
                                        }

                                        strRevitTemplateDirectory = strRevitTemplateDirectory + ApplicationUtility.GetString("ConceptualMassFolder") + "\\";
                                    }
                                }

                                // An ini line that mentions the imperial folder name selects the
                                // imperial mass template. Any other line selects the metric one.
                                if (strLine.Contains(ApplicationUtility.GetString("ENU-ImperialTemplateFolderName")))
                                {
                                    _strTemplateFileName = strRevitTemplateDirectory + ApplicationUtility.GetString("MassImperialTemplate");
                                }
                                else
                                {
                                    _strTemplateFileName = strRevitTemplateDirectory + ApplicationUtility.GetString("MassMetricTemplate");
                                }

                                _strTemplateFileName = _strTemplateFileName + ".rft";


                                // A candidate file that does not exist is cleared, and scanning
                                // goes on with later lines.
                                if (File.Exists(_strTemplateFileName))
                                {
                                    bFound = true;
                                    break;
                                }
                                else
                                {
                                    _strTemplateFileName = String.Empty;
                                }
                            }
                            else if (String.Compare(strLine, ApplicationUtility.GetString("ContentInstalledName"), true) == 0)
                            {
                                // Reads on from the current reader position. Only lines naming
                                // either template cab are considered, and they use the same '='
                                // parsing as above.
                                while ((strTempLine = sr.ReadLine()) != null)
                                {
                                    if (strTempLine.Contains(ApplicationUtility.GetString("ImperialTemplateCabName")) || strTempLine.Contains(ApplicationUtility.GetString("MetricTemplateCabName")))
                                    {
                                        String strRevitContentDirectory = String.Empty;

                                        // Find the equal sign first and update strRevitContentDirectory
                                        iEqualSignAt = strTempLine.IndexOf('=');
                                        if (iEqualSignAt >= 0)
                                        {
                                            if (iEqualSignAt < (strTempLine.Length - 1))
                                            {
                                                strRevitContentDirectory = strTempLine.Substring(iEqualSignAt + 1);

                                                if (!strRevitContentDirectory.EndsWith("\\"))
                                                {
                                                    strRevitContentDirectory += "\\";
                                                }

                                                strRevitContentDirectory = strRevitContentDirectory + ApplicationUtility.GetString("ConceptualMassFolder") + "\\";
                                            }
                                        }

                                        if (strTempLine.Contains(ApplicationUtility.GetString("ENU-ImperialTemplateFolderName")))
                                        {
                                            _strTemplateFileName = strRevitContentDirectory + ApplicationUtility.GetString("MassImperialTemplate");
                                        }
                                        else
                                        {
                                            _strTemplateFileName = strRevitContentDirectory + ApplicationUtility.GetString("MassMetricTemplate");
                                        }

                                        _strTemplateFileName = _strTemplateFileName + ".rft";

                                        if (File.Exists(_strTemplateFileName))
                                        {
                                            bFound = true;
                                            break;
                                        }
                                        else
                                        {
                                            _strTemplateFileName = String.Empty;
                                        }
                                    }
                                }

                                // Leaves the outer loop after the section scan whether or not a
                                // file was found. Lines after this section are never tested
                                // against the template path key.
                                break;
                            }
                        }

                        sr.Close();
                    }

                    // Last resort: a warning, then a file picker where the user can choose any
                    // template file. Cancel returns false before the settings write-back.
                    if (!bFound)
                    {
                        // Get New File if User chooses OK. From here onwards, return out of the function
                        if (_bIssueWarning)
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("NoMassRFTMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Exclamation);

                            using (OpenFileDialog oFileDlg = new OpenFileDialog())
                            {
                                oFileDlg.Title = EPShared.LocalRM.GetString("TemplateNotLoadedErrorMessage");
                                oFileDlg.RestoreDirectory = true;

                                oFileDlg.Filter = ApplicationUtility.GetString("TemplateFilePickerFilter");

                                DialogResult dr = oFileDlg.ShowDialog();
                                // Any dialog result other than Cancel counts as a choice, not only
                                // OK.
                                if (dr != System.Windows.Forms.DialogResult.Cancel)
                                {
                                    _strTemplateFileName = oFileDlg.FileName;
                                    bFound = true;
                                }
                                else
                                {
                                    return false;
                                }

                            }
                        }
                        else
                        {
                            return false;
                        }
                    }

                }
                else
                {
                    // The generic setting held an existing file.
                    bFound = true;
                }
            }
            else
            {
                // The type-specific setting held an existing file.
                bFound = true;
            }

            // Assign Additional Properties here
            if (_CurID == IxnelixID.Street || _CurID == IxnelixID.Pipe)
            {
                // For Street and Pipe, the companion template comes from its own setting if that
                // setting names an existing file. Otherwise it falls back to the main template
                // just found. For example, a Pipe with no valid structure setting gets the pipe
                // template path in both outputs.
                if (!ApplicationUtility.Settings.eplSetE_GetSetting(strAdditinalPropertyName, ref _strAdditionalTemplateFileName) || !File.Exists(_strAdditionalTemplateFileName))
                {
                    _strAdditionalTemplateFileName = _strTemplateFileName;
                }

                // Stores the companion path under its own setting name.
                ApplicationUtility.Settings.eplSetE_SetSetting(strAdditinalPropertyName, _strAdditionalTemplateFileName);
            }

            // Stores the resolved main path under the setting name chosen above, so the same key
            // is both read and written.
            ApplicationUtility.Settings.eplSetE_SetSetting(strPropertyName, _strTemplateFileName);
            return bFound;
        }

        /// <summary>
        /// Gets the language name from the LanguageName setting. If that setting is absent, it
        /// reads the first line after a [Language] header in the Revit ini file and stores the
        /// result back into the setting. Only that single following line is examined.
        /// </summary>
        public static Boolean FindLanguageName(ref String _strLanguageName)
        {
            Boolean bFound = false;
            String strPropertyName = "LanguageName";

            if (!ApplicationUtility.Settings.eplSetE_GetSetting(strPropertyName, ref _strLanguageName))
            {
                String strLine = String.Empty;


                // The warning appears only when the string table is loaded. A missing ini file
                // returns false either way.
                if (!File.Exists(ApplicationUtility.RevitIniFilename))
                {
                    if (ApplicationUtility.StringTable != null)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("RevitINIFileMissingMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Exclamation);
                    }

                    return false;
                }

                Stream s = new FileStream(ApplicationUtility.RevitIniFilename, FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite);
                StreamReader sr = new StreamReader(s, System.Text.Encoding.ASCII);

                while ((strLine = sr.ReadLine()) != null)
                {
                    // The header must match the whole line, ignoring case, so extra spaces around
                    // it prevent a match.
                    if (String.Compare(strLine, "[Language]", true) == 0)
                    {
                        String strTempLine = sr.ReadLine();
                        // For example, Key=Value yields Value. A null line gives -1, so the test
                        // below breaks out before Length is read. A line without '=', or with '='
                        // as its last character, also ends the search with false.
                        Int32 iEqualSignAt = strTempLine == null ? -1 : strTempLine.IndexOf('=');

                        if (iEqualSignAt < 0 || iEqualSignAt >= (strTempLine.Length - 1))
                        {
                            break;
                        }

                        _strLanguageName = strTempLine.Substring(iEqualSignAt + 1);
                        bFound = true;
                        break;
                    }
                }

                sr.Close();

                // The setting is written whether or not the ini held a language, using whatever
                // _strLanguageName currently contains.
                ApplicationUtility.Settings.eplSetE_SetSetting(strPropertyName, _strLanguageName);
            }
            else
            {
                bFound = true;
            }


            return bFound;
        }

        /// <summary>
        /// The Document and View overloads pass the active view's or the given view's SketchPlane
        /// to the SketchPlane overload.
        /// </summary>
        public static ModelCurve NewModelCurve(Document _Document, Eps_Arc _Arc)
        {
            return NewModelCurve(_Document, _Arc, _Document.ActiveView.SketchPlane);
        }

        public static ModelCurve NewModelCurve(Document _Document, Eps_Arc _Arc, View _CurView)
        {
            return NewModelCurve(_Document, _Arc, _CurView.SketchPlane);
        }

        /// <summary>
        /// Builds a new Eps_Arc from the input and sets the z of RadiusPnt, EndPnt and StartPnt to
        /// the Z of the plane origin before converting it to a Revit arc. If Revit rejects the arc
        /// on that plane with an ArgumentException, the method creates a horizontal sketch plane
        /// through the same origin and places the curve there instead.
        /// </summary>
        public static ModelCurve NewModelCurve(Document _Document, Eps_Arc _Arc, SketchPlane _SketchPlane)
        {
            Eps_Arc tmpArc = new Eps_Arc(_Arc);
            tmpArc.RadiusPnt.z = RevitUtility.GetPlane(_SketchPlane).Origin.Z;
            tmpArc.EndPnt.z = RevitUtility.GetPlane(_SketchPlane).Origin.Z;
            tmpArc.StartPnt.z = RevitUtility.GetPlane(_SketchPlane).Origin.Z;

            Arc rvtArc = tmpArc.RevitArc(_Document);
            try
            {
                return _Document.Create.NewModelCurve(rvtArc, _SketchPlane);
            }
            catch (Autodesk.Revit.Exceptions.ArgumentException)
            {
                // The fallback plane has a +Z normal through the original origin, so it matches
                // the Z just assigned. SketchPlane.Create adds a new element to the document each
                // time this path runs.
                Plane plane = Plane.CreateByNormalAndOrigin(new XYZ(0.0, 0.0, 1.0), RevitUtility.GetPlane(_SketchPlane).Origin);
                SketchPlane tempSketchPlane = SketchPlane.Create(_Document, plane);
                return _Document.Create.NewModelCurve(rvtArc, tempSketchPlane);
            }
        }

        /// <summary>
        /// Defaults the sketch plane in the same way as the arc overloads.
        /// </summary>
        public static ModelCurve NewModelCurve(Document _Document, Eps_Line _Line)
        {
            return NewModelCurve(_Document, _Line, _Document.ActiveView.SketchPlane);
        }

        public static ModelCurve NewModelCurve(Document _Document, Eps_Line _Line, View _CurView)
        {
            return NewModelCurve(_Document, _Line, _CurView.SketchPlane);
        }

        /// <summary>
        /// Flattens the line the same way the arc version does, then guards against zero length.
        /// Endpoints that coincide in 2D within 0.0025 produce no curve, and the method returns
        /// null, which callers must handle. The test is 2D after flattening, so a purely vertical
        /// input line also counts as zero length.
        /// </summary>
        public static ModelCurve NewModelCurve(Document _Document, Eps_Line _Line, SketchPlane _SketchPlane)
        {
            Eps_Line tmpLine = new Eps_Line(_Line);
            tmpLine.EndPnt.z = RevitUtility.GetPlane(_SketchPlane).Origin.Z;
            tmpLine.StartPnt.z = RevitUtility.GetPlane(_SketchPlane).Origin.Z;

            // Test for Zero Length
            if (!EPShared.eplGeoE_ArePntsDuplicates2D(tmpLine.StartPnt, tmpLine.EndPnt, 0.0025))
            {
                Line rvtLine = tmpLine.RevitLine(_Document);
                try
                {
                    return _Document.Create.NewModelCurve(rvtLine, _SketchPlane);
                }
                catch (Autodesk.Revit.Exceptions.ArgumentException)
                {
                    Plane plane = Plane.CreateByNormalAndOrigin(new XYZ(0.0, 0.0, 1.0), RevitUtility.GetPlane(_SketchPlane).Origin);
                    SketchPlane tempSketchPlane = SketchPlane.Create(_Document, plane);
                    return _Document.Create.NewModelCurve(rvtLine, tempSketchPlane);
                }
            }

            return null;
        }

        /// <summary>
        /// Overloads without the flag pass true, which means one NewModelCurve call per curve.
        /// </summary>
        public static ModelCurveArray NewModelCurveArray(Document _Document, Eps_Leg _Leg)
        {
            return NewModelCurveArray(_Document, _Leg, _Document.ActiveView.SketchPlane, true);
        }

        public static ModelCurveArray NewModelCurveArray(Document _Document, Eps_Leg _Leg, View _CurView)
        {
            return NewModelCurveArray(_Document, _Leg, _CurView.SketchPlane, true);
        }

        public static ModelCurveArray NewModelCurveArray(Document _Document, Eps_Leg _Leg, View _CurView, Boolean _bUse2011TempLines)
        {
            return NewModelCurveArray(_Document, _Leg, _CurView.SketchPlane, _bUse2011TempLines);
        }

        /// <summary>
        /// Used wherever a sketch plane's origin Z is needed.
        /// </summary>
        public static Plane GetPlane(SketchPlane p)
        {
            return p.GetPlane();
        }

        /// <summary>
        /// A bound line runs between the two points. An unbound line is infinite, with pt1 as its
        /// origin and pt2 as its direction.
        /// </summary>
        public static Line CreateLine(XYZ pt1, XYZ pt2, bool bBound)
        {
            if (bBound)
                return Autodesk.Revit.DB.Line.CreateBound(pt1, pt2);
            else
                return Autodesk.Revit.DB.Line.CreateUnbound(pt1, pt2);
        }

        /// <summary>
        /// Walks the input leg list and builds a new list in which each line or arc is rebuilt and
        /// flattened to the Z of the plane origin. Legs holding neither a line nor an arc are
        /// dropped. The new list becomes a Revit CurveArray, which is created as model curves, with
        /// a retry on a horizontal plane through the same origin on ArgumentException. Returns null
        /// when the converted array is null or empty.
        /// </summary>
        public static ModelCurveArray NewModelCurveArray(Document _Document, Eps_Leg _Leg, SketchPlane _SketchPlane, Boolean _bUse2011TempLines)
        {
            Eps_Leg Leg, NewLegHead = null, NewLeg = null;

            Leg = _Leg;
            while (Leg != null)
            {
                NewLeg = new Eps_Leg();

                if (Leg.Line != null)
                {
                    NewLeg.Line = new Eps_Line(Leg.Line);
                    NewLeg.Line.EndPnt.z = RevitUtility.GetPlane(_SketchPlane).Origin.Z;
                    NewLeg.Line.StartPnt.z = RevitUtility.GetPlane(_SketchPlane).Origin.Z;
                }
                else if (Leg.Arc != null)
                {
                    NewLeg.Arc = new Eps_Arc(Leg.Arc);
                    NewLeg.Arc.RadiusPnt.z = RevitUtility.GetPlane(_SketchPlane).Origin.Z;
                    NewLeg.Arc.EndPnt.z = RevitUtility.GetPlane(_SketchPlane).Origin.Z;
                    NewLeg.Arc.StartPnt.z = RevitUtility.GetPlane(_SketchPlane).Origin.Z;
                }

                // Appends after NewLegHead.Last, which keeps the input order.
                if (NewLeg.Line != null || NewLeg.Arc != null)
                {
                    if (NewLegHead == null)
                    {
                        NewLegHead = Eps_Leg.SingleLeg(NewLeg);
                    }
                    else
                    {
                        NewLegHead.Last.Next = Eps_Leg.SingleLeg(NewLeg);
                    }
                }

                Leg = Leg.Next;
            }

            // Conversion of the rebuilt list to Revit curves is handled by Eps_Leg.CurveArray.
            CurveArray rvtCurveArray = NewLegHead.CurveArray(_Document);

            ModelCurveArray CurveArr = null;
            if (rvtCurveArray != null && rvtCurveArray.Size > 0)
            {
                try
                {
                    CurveArr = RevitUtility.CreateModelCurveArray(_Document, rvtCurveArray, _SketchPlane, _bUse2011TempLines);
                }
                catch (Autodesk.Revit.Exceptions.ArgumentException)
                {
                    Plane plane = Plane.CreateByNormalAndOrigin(new XYZ(0.0, 0.0, 1.0), RevitUtility.GetPlane(_SketchPlane).Origin);
                    SketchPlane tempSketchPlane = SketchPlane.Create(_Document, plane);
                    CurveArr = RevitUtility.CreateModelCurveArray(_Document, rvtCurveArray, tempSketchPlane, _bUse2011TempLines);
                }
            }

            return CurveArr;
        }

        /// <summary>
        /// With the flag set, each curve gets its own NewModelCurve call and is appended in array
        /// order. Otherwise, a single NewModelCurveArray call creates them all.
        /// </summary>
        private static ModelCurveArray CreateModelCurveArray(Document _Document, CurveArray _CurveArray, SketchPlane _SketchPlane, Boolean _bUse2011TempLines)
        {
            ModelCurveArray CurveArr = null;

            if (_bUse2011TempLines)
            {
                CurveArr = new ModelCurveArray();
                for (int i = 0; i < _CurveArray.Size; i++)
                {
                    CurveArr.Append(_Document.Create.NewModelCurve(_CurveArray.get_Item(i), _SketchPlane));
                }
            }
            else
            {
                CurveArr = _Document.Create.NewModelCurveArray(_CurveArray, _SketchPlane);
            }
            return CurveArr;
        }

        public static DetailCurveArray NewDetailCurveArray(Document _Document, Eps_Leg _Leg)
        {
            // Defaults to the active view.
            return NewDetailCurveArray(_Document, _Leg, _Document.ActiveView);
        }

        /// <summary>
        /// Rebuilds the legs the same way as the model-curve version, flattening them to the Z of
        /// the view's sketch plane origin. Here, though, every leg is appended even when it holds
        /// neither a line nor an arc. There is no fallback plane, because detail curves go straight
        /// into _CurView. Returns null when the converted array is null or empty.
        /// </summary>
        public static DetailCurveArray NewDetailCurveArray(Document _Document, Eps_Leg _Leg, View _CurView)
        {
            Eps_Leg Leg, NewLegHead = null, NewLeg = null;

            Leg = _Leg;
            while (Leg != null)
            {
                NewLeg = new Eps_Leg();

                if (Leg.Line != null)
                {
                    NewLeg.Line = new Eps_Line(Leg.Line);
                    NewLeg.Line.EndPnt.z = RevitUtility.GetPlane(_CurView.SketchPlane).Origin.Z;
                    NewLeg.Line.StartPnt.z = RevitUtility.GetPlane(_CurView.SketchPlane).Origin.Z;
                }
                else if (Leg.Arc != null)
                {
                    NewLeg.Arc = new Eps_Arc(Leg.Arc);
                    NewLeg.Arc.RadiusPnt.z = RevitUtility.GetPlane(_CurView.SketchPlane).Origin.Z;
                    NewLeg.Arc.EndPnt.z = RevitUtility.GetPlane(_CurView.SketchPlane).Origin.Z;
                    NewLeg.Arc.StartPnt.z = RevitUtility.GetPlane(_CurView.SketchPlane).Origin.Z;
                }

                if (NewLegHead == null)
                {
                    NewLegHead = Eps_Leg.SingleLeg(NewLeg);
                }
                else
                {
                    NewLegHead.Last.Next = Eps_Leg.SingleLeg(NewLeg);
                }


                Leg = Leg.Next;
            }

            CurveArray rvtCurveArray = NewLegHead.CurveArray(_Document);

            DetailCurveArray DetailArr = null;
            if (rvtCurveArray != null && rvtCurveArray.Size > 0)
            {
                DetailArr = _Document.Create.NewDetailCurveArray(_CurView, rvtCurveArray);
            }
            return DetailArr;
        }

        /// <summary>
        /// Hides the given elements in every view that passes the shared filter: any view with a
        /// GenLevel, any ViewSection, and any View3D whose crop box, origin or sketch plane is
        /// non-null. A null or empty set returns before any view is collected. The list of handled
        /// views keeps any view from being acted on twice, and the element set is converted to an
        /// id list again for each view.
        /// </summary>
        public static void HideElementsInAllViews(Document _Document, ElementSet _ElementSet)
        {
            if (_ElementSet == null || _ElementSet.Size == 0)
            {
                return;
            }

            FilteredElementCollector colFamInstances = new FilteredElementCollector(_Document);

            IList<Element> lstViews = colFamInstances.OfClass(typeof(View)).ToElements();

            // Hide the elements per view, in level based views, sections and true 3D views
            List<View> vAtLeastOneElementHidden = new List<View>();
            foreach (View v in lstViews)
            {
                if (!vAtLeastOneElementHidden.Contains(v))
                {
                    // Level-based views and sections qualify directly. Other views go to the 3D
                    // check, and views of any other type are skipped.
                    if (v.GenLevel != null || v is ViewSection)
                    {
                        v.HideElements(ElementSetConverter.ToIDList(_ElementSet));
                        vAtLeastOneElementHidden.Add(v);
                    }
                    else if (v is View3D)
                    {
                        if (((View3D)v).CropBox != null || ((View3D)v).Origin != null || ((View3D)v).SketchPlane != null)
                        {
                            v.HideElements(ElementSetConverter.ToIDList(_ElementSet));
                            vAtLeastOneElementHidden.Add(v);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Mirrors the hide method, calling UnhideElements on the same filtered views.
        /// </summary>
        public static void ShowElementsInAllViews(Document _Document, ElementSet _ElementSet)
        {
            if (_ElementSet == null || _ElementSet.Size == 0)
            {
                return;
            }

            FilteredElementCollector colFamInstances = new FilteredElementCollector(_Document);

            IList<Element> lstViews = colFamInstances.OfClass(typeof(View)).ToElements();

            // Show the elements per view, in level based views, sections and true 3D views
            List<View> vAtLeastOneElementShown = new List<View>();

            foreach (View v in lstViews)
            {
                if (!vAtLeastOneElementShown.Contains(v))
                {
                    if (v.GenLevel != null || v is ViewSection)
                    {
                        v.UnhideElements(ElementSetConverter.ToIDList(_ElementSet));
                        vAtLeastOneElementShown.Add(v);
                    }
                    else if (v is View3D)
                    {
                        if (((View3D)v).CropBox != null || ((View3D)v).Origin != null || ((View3D)v).SketchPlane != null)
                        {
                            v.UnhideElements(ElementSetConverter.ToIDList(_ElementSet));
                            vAtLeastOneElementShown.Add(v);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Returns the views that pass the same level, section and 3D filter the hide and show
        /// methods use, in collector order, without changing any of them.
        /// </summary>
        public static List<View> FindAllViews(Document _Document)
        {
            FilteredElementCollector colFamInstances = new FilteredElementCollector(_Document);

            IList<Element> lstViews = colFamInstances.OfClass(typeof(View)).ToElements();
            List<View> vFoundViews = new List<View>();

            List<View> vAtLeastOneElementHidden = new List<View>();
            foreach (View v in lstViews)
            {
                if (!vAtLeastOneElementHidden.Contains(v))
                {
                    if (v.GenLevel != null || v is ViewSection)
                    {
                        vFoundViews.Add(v);
                    }
                    else if (v is View3D)
                    {
                        if (((View3D)v).CropBox != null || ((View3D)v).Origin != null || ((View3D)v).SketchPlane != null)
                        {
                            vFoundViews.Add(v);
                        }
                    }

                }
            }

            return vFoundViews;
        }

        /// <summary>
        /// Pairs each filtered view with a workset name. In a workshared document, the VIEW_WORKSET
        /// string is read only when the view also has a VIEW_ASSOCIATEDWORKSET parameter.
        /// Otherwise, and in documents that are not workshared, the name is empty.
        /// </summary>
        public static List<KeyValuePair<View, String>> FindShowByForAllViews(Document _Document)
        {
            Parameter param = null;
            String strWorkset = String.Empty;

            FilteredElementCollector colFamInstances = new FilteredElementCollector(_Document);

            IList<Element> lstViews = colFamInstances.OfClass(typeof(View)).ToElements();
            List<KeyValuePair<View, String>> vFoundViews = new List<KeyValuePair<View, String>>();
            List<View> vAtLeastOneElementHidden = new List<View>();
            foreach (View v in lstViews)
            {
                if (!vAtLeastOneElementHidden.Contains(v))
                {
                    if (v.GenLevel != null || v is ViewSection)
                    {
                        if (_Document.IsWorkshared)
                        {
                            param = v.get_Parameter(BuiltInParameter.VIEW_ASSOCIATEDWORKSET);
                            if (param != null)
                            {
                                param = v.get_Parameter(BuiltInParameter.VIEW_WORKSET);
                                if (param != null)
                                {
                                    strWorkset = param.AsString();
                                }
                            }
                        }

                        vAtLeastOneElementHidden.Add(v);
                        vFoundViews.Add(new KeyValuePair<View, String>(v, strWorkset));
                        // Reset here so the next view cannot inherit this view's workset name.
                        strWorkset = String.Empty;
                    }
                    else if (v is View3D)
                    {
                        if (((View3D)v).CropBox != null || ((View3D)v).Origin != null || ((View3D)v).SketchPlane != null)
                        {
                            if (_Document.IsWorkshared)
                            {
                                param = v.get_Parameter(BuiltInParameter.VIEW_ASSOCIATEDWORKSET);
                                if (param != null)
                                {
                                    param = v.get_Parameter(BuiltInParameter.VIEW_WORKSET);
                                    if (param != null)
                                    {
                                        strWorkset = param.AsString();
                                    }
                                }
                            }

                            vAtLeastOneElementHidden.Add(v);
                            vFoundViews.Add(new KeyValuePair<View, String>(v, strWorkset));
                            strWorkset = String.Empty;
                        }
                    }
                }
            }

            return vFoundViews;
        }

        /// <summary>
        /// If a View3D passes the 3D filter, this returns true with the first such view. Otherwise
        /// it creates an isometric view, names it from the string table and returns false, even
        /// though _ReturnView3D now holds the new view. The return value means "found", not
        /// "available".
        /// </summary>
        public static Boolean CreateTrue3DViewIfNotPresent(Document _Document, ref View3D _ReturnView3D)
        {
            FilteredElementCollector colFamInstances = new FilteredElementCollector(_Document);
            IList<Element> lstViews = colFamInstances.OfClass(typeof(View3D)).ToElements();

            Boolean bViewFound = false;

            foreach (View3D v in lstViews)
            {
                if (v.CropBox != null || v.Origin != null || v.SketchPlane != null)
                {
                    _ReturnView3D = v;
                    bViewFound = true;
                    break;
                }
            }

            // Get a true 3d view
            // if 3D view doesn't exist
            // create a true 3D view
            if (!bViewFound)
            {
                // Takes the first view family type whose family is ThreeDimensional, in collector
                // order.
                ViewFamilyType curViewFamilyType = new FilteredElementCollector(_Document).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>().Where(v => v.ViewFamily == ViewFamily.ThreeDimensional).First();
                _ReturnView3D = View3D.CreateIsometric(_Document, curViewFamilyType.Id);
                _ReturnView3D.Name = EPShared.LocalRM.GetString("ThreeDString");
            }

            return bViewFound;
        }

        /// <summary>
        /// Delegates with false, which hides the category.
        /// </summary>
        public static void HideCategoryInAllViews(Document _Document, BuiltInCategory _BuiltInCategory)
        {
            ChangeVisibilityOfCategoryInAllViews(_Document, _BuiltInCategory, false);
        }

        /// <summary>
        /// Delegates with true, which shows the category.
        /// </summary>
        public static void ShowCategoryInAllViews(Document _Document, BuiltInCategory _BuiltInCategory)
        {
            ChangeVisibilityOfCategoryInAllViews(_Document, _BuiltInCategory, true);
        }

        /// <summary>
        /// Sets the category's visibility in each view that passes the shared filter. INVALID, or a
        /// category that comes back null, returns early without touching any view. If setting
        /// visibility on the view throws any exception, the change is made on the view's template
        /// instead, but only when the template id resolves to a View. An exception on the template
        /// is not caught.
        /// </summary>
        private static void ChangeVisibilityOfCategoryInAllViews(Document _Document, BuiltInCategory _BuiltInCategory, Boolean _bShow)
        {
            if (_BuiltInCategory == BuiltInCategory.INVALID)
            {
                return;
            }

            Category cat = _Document.Settings.Categories.get_Item(_BuiltInCategory);

            if (cat == null)
            {
                return;
            }

            FilteredElementCollector colFamInstances = new FilteredElementCollector(_Document);

            IList<Element> lstViews = colFamInstances.OfClass(typeof(View)).ToElements();


            // Get all the views that match the filtering criteria of choosing a level from genlevel
            // Choosing a true 3d view using Clipping Planes
            List<View> vAtLeastOneElementHidden = new List<View>();
            foreach (View v in lstViews)
            {
                if (!vAtLeastOneElementHidden.Contains(v))
                {
                    if (v.GenLevel != null || v is ViewSection)
                    {
                        try
                        {
                            // Changing the template through the catch affects every view that uses
                            // that template, not just this one.
                            cat.set_Visible(v, _bShow);
                        }
                        catch
                        {
                            // set the category visibility in the view template of this view
                            View curView = _Document.GetElement(v.ViewTemplateId) as View;
                            if (curView != null)
                            {
                                cat.set_Visible(curView, _bShow);
                            }
                        }

                        vAtLeastOneElementHidden.Add(v);
                    }
                    else if (v is View3D)
                    {
                        if (((View3D)v).CropBox != null || ((View3D)v).Origin != null || ((View3D)v).SketchPlane != null)
                        {
                            try
                            {
                                cat.set_Visible(v, _bShow);
                            }
                            catch
                            {
                                // set the category visibility in the view template of this view
                                View curView = _Document.GetElement(v.ViewTemplateId) as View;
                                if (curView != null)
                                {
                                    cat.set_Visible(curView, _bShow);
                                }
                            }

                            vAtLeastOneElementHidden.Add(v);
                        }
                    }
                }
            }
        }
    }
}
