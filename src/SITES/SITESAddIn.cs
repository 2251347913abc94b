/*
 * Defines the add-in's Revit external commands: borrowing and returning a network license, showing
 * an about box, and starting the annotation, site component report and toposurface conversion
 * tools. Each Execute wraps its work in a try block, shows any exception message in an error box
 * and then returns Succeeded. The three tool commands first check the Revit version, returning
 * Failed when it is not valid. They then need EPShared.eplLicM_GetLicense to return true before
 * working on the active UI document's Document. Annotation and conversion also refuse section
 * views and family documents.
 */
using System;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using DraviLix;

namespace SITES
{
    /// <summary>
    /// Encapsulate commands as Revit extensible applications. 
    /// </summary>
    /// 
    #region SitesBorrowLicenseCommand
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class SitesBorrowLicenseCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData,
                              ref string message, ElementSet elements)
        {
            // The result stays Succeeded whatever happens below; outcomes reach the user only
            // through message boxes.
            Result ret = Result.Succeeded;

            try
            {
                // Borrowing is attempted only when eplLicM_IsNodeLicense returns false; otherwise
                // just an informational message is shown.
                if (!EPShared.eplLicM_IsNodeLicense())
                {
                    // On success the borrowed-license message is shown; on failure
                    // eplLicM_IsBorrowedNetworkLicense is asked and a message appears only when it
                    // returns true, so a failed borrow with no borrowed license ends with nothing
                    // shown.
                    if (EPShared.eplLicM_BorrowNetworkLicense() == true)
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("LicenseBorrowedFromNetworkMessage"), EPShared.LocalRM.GetString("InformationString"), System.Windows.Forms.MessageBoxIcon.Information);
                    else
                        if (EPShared.eplLicM_IsBorrowedNetworkLicense() == true)
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("LicenseBorrowedFromNetworkMessageError"), EPShared.LocalRM.GetString("InformationString"), System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("SiteworksNetworkLicenseError"), EPShared.LocalRM.GetString("InformationString"), System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                RevitMessageBox.Show(ex.Message, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
            }
            return ret;
        }
    }
    #endregion
    #region SitesReturnLicenseCommand
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class SitesReturnLicenseCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData,
                              ref string message, ElementSet elements)
        {
            Result ret = Result.Succeeded;

            try
            {
                if (!EPShared.eplLicM_IsNodeLicense())
                {
                    // Unlike borrowing, every outcome here shows a message: one text when
                    // eplLicM_ReturnBorrowedLicense returns true and another when it returns
                    // false.
                    if (EPShared.eplLicM_ReturnBorrowedLicense() == true)
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("LicenseReturnedToNetworkMessage"), EPShared.LocalRM.GetString("InformationString"), System.Windows.Forms.MessageBoxIcon.Information);
                    else
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("SiteworksNetworkLicenseBorrowError"), EPShared.LocalRM.GetString("InformationString"), System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("SiteworksNetworkLicenseError"), EPShared.LocalRM.GetString("InformationString"), System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                RevitMessageBox.Show(ex.Message, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
            }
            return ret;
        }
    }
    #endregion
    #region SitesAboutCommand
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class SitesAboutCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData,
                              ref string message, ElementSet elements)
        {
            Result ret = Result.Succeeded;

            try
            {
                AboutForm frmAboutForm = new AboutForm();
                // ShowDialog blocks until the about form is closed, so Execute returns only
                // afterwards.
                frmAboutForm.ShowDialog();
            }
            catch (Exception ex)
            {
                RevitMessageBox.Show(ex.Message, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
            }
            return ret;
        }
    }
    #endregion

    #region "AnnotateCommand"
    [Transaction(TransactionMode.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class AnnotateCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData,
                              ref string message, ElementSet elements)
        {
            // This check sits outside the try block and is the only path in these commands that
            // returns Failed.
            if (ApplicationUtility.IsRevitVersionValid != true)
            {
                return Result.Failed;
            }

            Result ret = Result.Succeeded;

            try
            {
                // When no license is obtained nothing further happens here and the command still
                // returns Succeeded.
                if (EPShared.eplLicM_GetLicense())
                {
                    ApplicationUtility.VerifyProductVersion();

                    UIApplication uiapp = commandData.Application;
                    // If no document is active, reading ActiveUIDocument.Document throws, and the
                    // catch block shows that exception's message.
                    Document Doc = uiapp.ActiveUIDocument.Document;

                    // The view type is tested before the document type, so a section view in a
                    // family document gets the invalid-view message rather than the no-project
                    // one.
                    if (!(Doc.ActiveView is ViewSection))
                    {
                        if (Doc.IsFamilyDocument == false)
                        {
                            // Annotation receives the document and Run does the work; because the
                            // command uses manual transaction mode, Revit opens no transaction
                            // around it.
                            DraviLix.Annotation UserAction = new DraviLix.Annotation(Doc);
                            UserAction.Run();
                        }
                        else
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("NoProjectMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidViewForImportString"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                RevitMessageBox.Show(ex.Message, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
            }
            return ret;
        }
    }
    #endregion

    #region "SitesReportCommand"
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class SitesReportCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData,
                              ref string message, ElementSet elements)
        {
            if (ApplicationUtility.IsRevitVersionValid != true)
            {
                return Result.Failed;
            }

            Result ret = Result.Succeeded;

            try
            {
                if (EPShared.eplLicM_GetLicense())
                {
                    ApplicationUtility.VerifyProductVersion();

                    UIApplication uiapp = commandData.Application;
                    Document Doc = uiapp.ActiveUIDocument.Document;

                    // Starts true and is passed by reference so the SiteComponentReport
                    // constructor can set it to false.
                    bool boolSettingsOK = true;
                    DraviLix.SiteComponentReport dlgSiteComponent = new SiteComponentReport(Doc, ref boolSettingsOK);
                    // The report dialog is shown modally only when the flag is still true;
                    // otherwise the command ends without any message from this method.
                    if (boolSettingsOK)
                    {
                        dlgSiteComponent.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                RevitMessageBox.Show(ex.Message, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
            }
            return ret;
        }
    }
    #endregion

    #region "ConvertObjectToToposurfaceCommand"
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class ConvertObjectToToposurfaceCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData,
                              ref string message, ElementSet elements)
        {
            if (ApplicationUtility.IsRevitVersionValid != true)
            {
                return Result.Failed;
            }

            Result ret = Result.Succeeded;

            try
            {
                if (EPShared.eplLicM_GetLicense())
                {
                    ApplicationUtility.VerifyProductVersion();

                    UIApplication uiapp = commandData.Application;
                    Document Doc = uiapp.ActiveUIDocument.Document;

                    // Same guards as AnnotateCommand: section views and family documents are
                    // rejected with an error box before ConvertToToposurface is created.
                    if (!(Doc.ActiveView is ViewSection))
                    {
                        if (Doc.IsFamilyDocument == false)
                        {
                            DraviLix.ConvertToToposurface UserAction = new DraviLix.ConvertToToposurface(Doc);
                            UserAction.Run();
                        }
                        else
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("NoProjectMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                    }                    
                    else
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidViewForImportString"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                RevitMessageBox.Show(ex.Message, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
            }
            return ret;
        }
    }
    #endregion
}
