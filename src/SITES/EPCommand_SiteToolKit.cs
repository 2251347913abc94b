/*
 * Defines the Revit external commands behind the site toolkit's buttons. Each one is a thin entry
 * point that checks the host version and a license, then hands the active document to a worker or
 * dialog. Every gated command follows the same path: the version check runs outside the try, and
 * the license call and product-version verification run inside it. Any exception raised inside the
 * try is shown in a message box instead of being passed back to Revit. The modify and LandXML
 * commands also refuse section views and family documents, while the family-manager and settings
 * commands open their form without those checks.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;


namespace SITES
{
  #region Site objects
  /// <summary>
  /// Starts the modify workflow for street components in the active project. TransactionMode.Manual
  /// means Revit opens no transaction around Execute, so any model change ModifySiteComponent makes
  /// has to run inside transactions it starts itself.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData)]
  public class ModifyStreetCommand : IExternalCommand
  {
    /// <summary>
    /// Returns Failed only when the version check fails. rc is never reassigned, so a refused
    /// license, a rejected view, a family document or a caught exception all still end in
    /// Succeeded.
    /// </summary>
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // This check sits before the try, so an exception thrown by it is not caught here and goes
      // to Revit instead of to the message box below.
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        // When the license call returns false, this method does nothing further and shows no
        // message of its own.
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          // If no document is open, ActiveUIDocument is null, and the NullReferenceException from
          // reading Document is caught below and shown as a message.
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // The section-view test comes before the family-document test. A section view active in
          // a family document therefore gets the invalid-view message, not the no-project one.
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            // The IxnelixID value is the only thing that differs between the six modify commands
            // in this region. Any change to the checks above has to be repeated in each of them.
            DraviLix.ModifySiteComponent oModifySiteComponents = new DraviLix.ModifySiteComponent(m_RevitDocument, DraviLix.IxnelixID.Street);
            // Run is called synchronously, so whatever it does with the document is finished
            // before Execute returns.
            oModifySiteComponents.Run();
          }
          else DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Same gate sequence as the street command, for retaining-wall components. Like every modify
  /// command in this region, it declares no Regeneration option, unlike the commands in the later
  /// regions.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData)]
  public class ModifyRetainingWallCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // A failed version check is the only case that returns Failed; everything after it reports
      // Succeeded.
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // Section views are rejected before the worker is built, so ModifySiteComponent is only
          // ever constructed for a non-section view of a project document.
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            // The document is passed as it is; the worker receives no selection or view
            // information from this command.
            DraviLix.ModifySiteComponent oModifySiteComponents = new DraviLix.ModifySiteComponent(m_RevitDocument, DraviLix.IxnelixID.RetainingWall);
            oModifySiteComponents.Run();
          }
          else DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Starts the modify workflow for curb components, behind the version, license, section-view and
  /// family-document checks.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData)]
  public class ModifyCurbCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Like the other commands, a version failure here escapes the try and returns Failed without
      // any message from this method.
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // A section view stops the command with a localized error, and no worker is created.
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            // IxnelixID.Curb is the same value that CurbFamilyManagerCommand passes to
            // FamilyManagerForm, so both commands refer to one component kind.
            DraviLix.ModifySiteComponent oModifySiteComponents = new DraviLix.ModifySiteComponent(m_RevitDocument, DraviLix.IxnelixID.Curb);
            oModifySiteComponents.Run();
          }
          else DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Starts the modify workflow for parking-lot components, using the same checks and fallthrough
  /// to Succeeded as the other modify commands.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData)]
  public class ModifyParkingLotCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // A family document is only reached when the active view is not a section; it then gets
          // the no-project message.
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            // IxnelixID.ParkingLot is also passed by ParkingLotFamilyManagerCommand, which ties
            // this modify command to that family set.
            DraviLix.ModifySiteComponent oModifySiteComponents = new DraviLix.ModifySiteComponent(m_RevitDocument, DraviLix.IxnelixID.ParkingLot);
            oModifySiteComponents.Run();
          }
          else DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Starts the modify workflow for feature lines in the active project.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData)]
  public class ModifyFeatureLineCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        // The license call runs before VerifyProductVersion, so no compatibility check is done for
        // an unlicensed user.
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            // Feature lines have no matching family-manager command in this file.
            DraviLix.ModifySiteComponent oModifySiteComponents = new DraviLix.ModifySiteComponent(m_RevitDocument, DraviLix.IxnelixID.FeatureLine);
            oModifySiteComponents.Run();
          }
          else DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Starts the modify workflow for point wipeouts in the active project, with the same gates as
  /// the other modify commands.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData)]
  public class ModifyPointWipeoutCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // The message is built from localized resource strings; if the resource lookup throws,
          // the catch shows that exception's message instead.
          if (m_RevitDocument.ActiveView is ViewSection)
          { 
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); 
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            // Point wipeouts have no matching family-manager command in this file.
            DraviLix.ModifySiteComponent oModifySiteComponents = new DraviLix.ModifySiteComponent(m_RevitDocument, DraviLix.IxnelixID.PointWipeout);
            oModifySiteComponents.Run();
          }
          else DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }
      
      // This is reached with Succeeded both after Run completes and after an exception has been
      // shown.
      return rc;
    }
  }
  #endregion

  #region Contours
  /// <summary>
  /// Imports LandXML data into the active project through ImportLandXMLClass. Besides the manual
  /// transaction mode, it declares RegenerationOption.Manual, and it applies the same section-view
  /// and family-document checks as the modify commands before building the importer.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class ImportLandXMLCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          // The document is read after the license and compatibility steps, so an unlicensed run
          // never touches it.
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            // The importer is given only the document; Run then drives the import with no further
            // input from this command.
            DraviLix.ImportLandXMLClass oImportLandXMLClass = new DraviLix.ImportLandXMLClass(m_RevitDocument);
            oImportLandXMLClass.Run();
          }
          else DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }
      
      return rc;
    }
  }
  /// <summary>
  /// Opens the LandXML export through ExportLandXMLManager, after the same section-view and
  /// family-document checks as the import command.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class ExportLandXMLCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // Export is refused from a section view with the same resource string the import uses.
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            DraviLix.ExportLandXMLManager oExportLanXMLManager = new DraviLix.ExportLandXMLManager(m_RevitDocument);
            // Execute does not return until ShowDialog returns, so the command stays active for as
            // long as the dialog call runs.
            oExportLanXMLManager.ShowDialog();
          }
          else DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }
      
      return rc;
    }
  }
  #endregion

  #region Family managers
  /// <summary>
  /// Opens the shared family manager for street families. Unlike the modify and LandXML commands,
  /// it skips the section-view and family-document checks, so it also opens when a family document
  /// or section view is active.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class StreetsFamilyManagerCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // The IxnelixID value chooses which component family set the shared FamilyManagerForm
          // manages.
          DraviLix.FamilyManagerForm oFamilyManagerForm = new DraviLix.FamilyManagerForm(m_RevitDocument, DraviLix.IxnelixID.Street);
          // The form is shown modally, and the result of ShowDialog is ignored; the command
          // reports Succeeded however the form closes.
          oFamilyManagerForm.ShowDialog();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Opens the shared family manager for soft-terrain families, with the version and license gates
  /// but no view or document-kind check.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class SoftTerrainFamilyManagerCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // SoftTerrain appears only here in this file; no modify command uses it.
          DraviLix.FamilyManagerForm oFamilyManagerForm = new DraviLix.FamilyManagerForm(m_RevitDocument, DraviLix.IxnelixID.SoftTerrain);
          oFamilyManagerForm.ShowDialog();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Opens the shared family manager for curb families. It pairs with ModifyCurbCommand through the
  /// same IxnelixID value.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class CurbFamilyManagerCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // Any exception thrown while the form is built or shown is caught below and shown in a
          // message box.
          DraviLix.FamilyManagerForm oFamilyManagerForm = new DraviLix.FamilyManagerForm(m_RevitDocument, DraviLix.IxnelixID.Curb);
          oFamilyManagerForm.ShowDialog();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Opens the shared family manager for sidewalk families; no modify command in this file uses the
  /// sidewalk value.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class SidewalkFamilyManagerCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // The form receives the document and the component value, and nothing else from this
          // command.
          DraviLix.FamilyManagerForm oFamilyManagerForm = new DraviLix.FamilyManagerForm(m_RevitDocument, DraviLix.IxnelixID.Sidewalk);
          oFamilyManagerForm.ShowDialog();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Opens the shared family manager for retaining-wall families, pairing with
  /// ModifyRetainingWallCommand through IxnelixID.RetainingWall.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class RetainingWallFamilyManagerCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // As in every family-manager command, the active view is not inspected, so this runs
          // from section views too.
          DraviLix.FamilyManagerForm oFamilyManagerForm = new DraviLix.FamilyManagerForm(m_RevitDocument, DraviLix.IxnelixID.RetainingWall);
          oFamilyManagerForm.ShowDialog();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Opens the shared family manager for step families. The Steps value is used only here.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class StepsFamilyManagerCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // The dialog result is not read, so cancelling the form and closing it normally end the
          // same way.
          DraviLix.FamilyManagerForm oFamilyManagerForm = new DraviLix.FamilyManagerForm(m_RevitDocument, DraviLix.IxnelixID.Steps);
          oFamilyManagerForm.ShowDialog();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// Opens the shared family manager for parking-lot families, pairing with ModifyParkingLotCommand
  /// through IxnelixID.ParkingLot.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class ParkingLotFamilyManagerCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // No view or family-document check comes before this form, unlike the matching modify
          // command.
          DraviLix.FamilyManagerForm oFamilyManagerForm = new DraviLix.FamilyManagerForm(m_RevitDocument, DraviLix.IxnelixID.ParkingLot);
          oFamilyManagerForm.ShowDialog();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  #endregion
  
  #region Settings
  /// <summary>
  /// Opens the settings form for the SITES product with the active document, gated by the version
  /// and license checks only.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class SitesSettingsCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      if (!DraviLix.ApplicationUtility.IsRevitVersionValid) return Result.Failed;
      Result rc = Result.Succeeded;
      try
      {
        if (DraviLix.EPShared.eplLicM_GetLicense())
        {
          // Check compatibility.
          DraviLix.ApplicationUtility.VerifyProductVersion();
          Document m_RevitDocument = commandData.Application.ActiveUIDocument.Document;
          // The RevitProduct argument is the only product-specific input. The document is passed
          // without the view or family checks that the import and modify commands apply.
          DraviLix.SettingsForm oSettingsForm = new DraviLix.SettingsForm(m_RevitDocument, DraviLix.RevitProduct.SITES);
          oSettingsForm.ShowDialog();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  #endregion

  #region License
  /// <summary>
  /// Runs license management directly, with neither the Revit version check nor eplLicM_GetLicense.
  /// This keeps it reachable in cases where those gates would stop every other command in this
  /// file.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class SitesLicenseManagementCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      Result rc = Result.Succeeded;
      try
      {
        // Any exception from the license-management call is shown in a message box, and the
        // command still reports Succeeded.
        DraviLix.EPShared.eplLicM_LicenseManagement();
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  #endregion
}
