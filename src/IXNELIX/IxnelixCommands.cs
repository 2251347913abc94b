using System;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


namespace IXNELIX
{
  // The companion's commands have the gates of the site commands (SITES/EPCommand_SiteToolKit.cs):
  // the host version, the licence, the product version; the commands that work in the project also
  // refuse section views and family documents. Each runs one entry point of the DraviLix library.
  /// <summary>
  /// Places plants at points, along lines and in groves (PlantCreation).
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class LocatePlantsCommand : IExternalCommand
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
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            DraviLix.PlantCreation oPlantCreation = new DraviLix.PlantCreation(m_RevitDocument);
            oPlantCreation.Run();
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
  /// Converts circles to plants (ConvertPlant).
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class ConvertPlantsCommand : IExternalCommand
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
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            DraviLix.ConvertPlant oConvertPlant = new DraviLix.ConvertPlant(m_RevitDocument);
            oConvertPlant.Run();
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
  /// Changes the type and size of placed plants (ModifyPlant).
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class ModifyPlantsCommand : IExternalCommand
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
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            DraviLix.ModifyPlant oModifyPlant = new DraviLix.ModifyPlant(m_RevitDocument);
            oModifyPlant.Run();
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
  /// Assigns a plant mix to a region (CreatePlantMix).
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class AssignPlantMixCommand : IExternalCommand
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
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            DraviLix.CreatePlantMix oCreatePlantMix = new DraviLix.CreatePlantMix(DraviLix.CreateDialogType.PlantMix, m_RevitDocument);
            oCreatePlantMix.Run();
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
  /// Assigns a patio or walk to a region (CreatePlantMix).
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class AssignPatioWalkCommand : IExternalCommand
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
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            DraviLix.CreatePlantMix oCreatePlantMix = new DraviLix.CreatePlantMix(DraviLix.CreateDialogType.PatioWalk, m_RevitDocument);
            oCreatePlantMix.Run();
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
  /// The plant mix family manager. Like the site family managers, it opens in any view and document.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class PlantMixFamilyManagerCommand : IExternalCommand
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
          DraviLix.PlantMixFamilyManager oPlantMixFamilyManager = new DraviLix.PlantMixFamilyManager(DraviLix.DialogType.PlantMix, m_RevitDocument);
          oPlantMixFamilyManager.ShowDialog();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// The patio and walk family manager. Like the site family managers, it opens in any view and document.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class PatioWalkFamilyManagerCommand : IExternalCommand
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
          DraviLix.PlantMixFamilyManager oPlantMixFamilyManager = new DraviLix.PlantMixFamilyManager(DraviLix.DialogType.Patio, m_RevitDocument);
          oPlantMixFamilyManager.ShowDialog();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// The plant family manager (PlantFamilyCreation). Like the site family managers, it opens in any view and document.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class PlantFamilyManagerCommand : IExternalCommand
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
          DraviLix.PlantFamilyCreation oPlantFamilyCreation = new DraviLix.PlantFamilyCreation(m_RevitDocument);
          oPlantFamilyCreation.Run();
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
  /// <summary>
  /// The plant mix report. The dialog is shown only when the report found mixes to report.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class PlantMixReportCommand : IExternalCommand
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
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            bool bDlgStatus = false;
            DraviLix.IxnelixMixReport oIxnelixMixReport = new DraviLix.IxnelixMixReport(DraviLix.IxnelixID.PlantMix, m_RevitDocument, ref bDlgStatus);
            if (bDlgStatus) oIxnelixMixReport.ShowDialog();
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
  /// The patio and walk report, shown as the plant mix report is.
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class PatioWalkReportCommand : IExternalCommand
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
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            bool bDlgStatus = false;
            DraviLix.IxnelixMixReport oIxnelixMixReport = new DraviLix.IxnelixMixReport(DraviLix.IxnelixID.PatioWalk, m_RevitDocument, ref bDlgStatus);
            if (bDlgStatus) oIxnelixMixReport.ShowDialog();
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
  /// The plant booklet (PlantBooklet).
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class PlantBookletCommand : IExternalCommand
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
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            DraviLix.PlantBooklet oPlantBooklet = new DraviLix.PlantBooklet(m_RevitDocument);
            oPlantBooklet.Run();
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
  /// Grows placed plants to an age (GrowthSimulation).
  /// </summary>
  [Transaction(TransactionMode.Manual), Journaling(JournalingMode.NoCommandData), Regeneration(RegenerationOption.Manual)]
  public class GrowthSimulationCommand : IExternalCommand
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
          if (m_RevitDocument.ActiveView is ViewSection)
          {
            DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
          }
          else if (!m_RevitDocument.IsFamilyDocument)
          {
            DraviLix.GrowthSimulation oGrowthSimulation = new DraviLix.GrowthSimulation(m_RevitDocument);
            oGrowthSimulation.Run();
          }
          else DraviLix.RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      { DraviLix.RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); }

      return rc;
    }
  }
}
