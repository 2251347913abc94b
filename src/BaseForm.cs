/*
 * Builds a site component (sidewalk, street, retaining wall, curb or, by default, steps) in Revit
 * from a leg of chained segments and optional intersection profiles. Both build paths work the
 * same way. They first move a copy of the leg and the intersection data so the leg starts at the
 * origin. They then let the subclass build geometry there and place the result back at the leg's
 * real start point. With mass enabled, the geometry is lofted in a new family document made from a
 * template, saved to a temp .rfa, loaded, placed as an instance and given the material of the
 * component's symbol; otherwise a subclass override builds a direct shape. The protected helpers
 * turn point rings into closed loops, sketch references, loft forms, loft solids and per-segment
 * cross-section frames for the subclasses.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Collections.Generic;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;

namespace DraviLix
{
  /// <summary>
  /// CreateForm and CreateElement dispatch on the runtime subclass (SidewalkForm, StreetForm,
  /// RetainingWallForm, CurbForm); a subclass that is none of these gets the steps template and no
  /// material copy.
  /// </summary>
  public class BaseForm
  {
    /// <summary>
    /// Transaction wrapper on the main mass family document while the loft is built; after the
    /// commit it is passed by ref to the family load and placement calls in the project document.
    /// </summary>
    protected TransactionContainer m_TransactionContainer;
    /// <summary>
    /// Second transaction wrapper, made only for a street whose symbol displays a curb; otherwise
    /// it stays null, and the null checks decide whether the curb steps run.
    /// </summary>
    protected TransactionContainer m_AdditionalTransactionContainer;
    /// <summary>
    /// The leg in project coordinates; it is read, not moved, and is the source that m_MassLeg is
    /// copied from on each build.
    /// </summary>
    private Eps_Leg m_CurrentLeg;
    /// <summary>
    /// Project start point of the leg, set only by CreateElement; NewDirectShape moves the finished
    /// shape by it, so the direct shape path must run CreateElement first.
    /// </summary>
    protected Eps_Point m_LegInsertPoint;
    /// <summary>
    /// Copy of the current leg moved so its start sits at the origin at height 0, then passed
    /// through SplitArcsInLeg; the frame and station helpers measure on this leg.
    /// </summary>
    protected Eps_Leg m_MassLeg;
    /// <summary>
    /// Document the drawing helpers write into; NewLoftForms swaps it for the document it is given
    /// and restores it afterwards.
    /// </summary>
    protected Document m_MassDocument;
    /// <summary>
    /// Curb family document for a street with a displayed curb, null otherwise; a non-null value
    /// selects every later curb step.
    /// </summary>
    protected Document m_AdditionalMassDocument;
    protected ProgressBarForm m_ProgressBarForm;
    //Splitting Feature
    protected List<IntersectionContainer> m_IntersectionContainers;
    /// <summary>
    /// Small station step along the leg: it keeps a joint frame just past the joint so two lofts
    /// share no profile, and it is the distance on either side of a joint at which GetMitreVector
    /// samples the two offset directions.
    /// </summary>
    protected double m_dOffsetAdjust = 0.01;

    /// <summary>
    /// Only the leg is taken here; the documents, mass leg and intersection list start null and are
    /// filled by CreateForm, CreateElement or the IntersectionContainers setter.
    /// </summary>
    public BaseForm(Eps_Leg _CurrentLeg)
    {
      m_CurrentLeg = _CurrentLeg;
      m_TransactionContainer = null;
      m_AdditionalTransactionContainer = null;
      m_MassDocument = null;
      m_AdditionalMassDocument = null;
      m_MassLeg = null;
      m_IntersectionContainers = null;
    }
#region Properties
    /// <summary>
    /// Changing it affects only the next build; a mass leg or intersection data already moved is
    /// not updated.
    /// </summary>
    public Eps_Leg CurrentLeg
    {
      get { return m_CurrentLeg; }
      set { m_CurrentLeg = value; }
    }

    public Eps_Leg MassLeg
    {
      get { return m_MassLeg; }
      set { m_MassLeg = value; }
    }

    public Document MassDocument
    {
      get { return m_MassDocument; }
      set { m_MassDocument = value; }
    }

    /// <summary>
    /// The containers are not copied: CreateForm and CreateElement move their profile points and
    /// offset legs in place into mass leg coordinates, so the caller's objects change too.
    /// </summary>
    public List<IntersectionContainer> IntersectionContainers
    {
      get { return m_IntersectionContainers; }
      set { m_IntersectionContainers = value; }
    }
#endregion

    /// <summary>
    /// Defaults: internal point on, elevation 0, and the curb loft ID is dropped.
    /// </summary>
    public string CreateForm(Document _ProjectDocument, string _strSiteComponentName)
    {
      string strAdditionalLoftID = string.Empty;

      return CreateForm(_ProjectDocument, _strSiteComponentName, true, 0, ref strAdditionalLoftID);
    }

    public string CreateForm(Document _ProjectDocument, string _strSiteComponentName, ref string _strAdditionalLoftID)
    {
      return CreateForm(_ProjectDocument, _strSiteComponentName, true, 0, ref _strAdditionalLoftID);
    }

    /// <summary>
    /// Keeps the given internal point flag and elevation, which only the curb loft uses, and drops
    /// the additional loft ID.
    /// </summary>
    public string CreateForm(Document _ProjectDocument, string _strSiteComponentName, bool _bUseInternalPoint, double _dElevation)
    {
      string strAdditionalLoftID = string.Empty;

      return CreateForm(_ProjectDocument, _strSiteComponentName, _bUseInternalPoint, _dElevation, ref strAdditionalLoftID);
    }

    /// <summary>
    /// Returns the UniqueId of the placed loft instance, null when no template is found or there is
    /// no leg, and an empty string when no loft form is made. _strAdditionalLoftID gets the curb
    /// instance's UniqueId for a street with a displayed curb, else empty. Without mass, both the
    /// work and the result come from CreateElement.
    /// </summary>
    public string CreateForm(Document _ProjectDocument, string _strSiteComponentName, bool _bUseInternalPoint, double _dElevation, ref string _strAdditionalLoftID)
    {
      if (!ApplicationUtility.UseMass)
      {
        return CreateElement(_ProjectDocument, _strSiteComponentName, _bUseInternalPoint, _dElevation, ref _strAdditionalLoftID);
      }

      // Template choice by runtime type; any subclass not tested here falls back to the steps
      // template.
      IxnelixID idComponentTemplate = IxnelixID.Steps;
      if (this is SidewalkForm)
      {
        idComponentTemplate = IxnelixID.Sidewalk;
      }
      else if (this is RetainingWallForm)
      {
        idComponentTemplate = IxnelixID.RetainingWall;
      }
      else if (this is CurbForm)
      {
        idComponentTemplate = IxnelixID.Curb;
      }
      else if (this is StreetForm)
      {
        idComponentTemplate = IxnelixID.Street;
      }

      //Places a mass form from a file onto this document.
      string strGenericSideWalkMassFormFileName = string.Empty;
      string strAdditionalSideWalkMassFormFileName = string.Empty;

      string strLoftID = string.Empty;
      _strAdditionalLoftID = string.Empty;
      // Fills both template paths; a false result ends the build with null before anything is
      // changed.
      if (!RevitUtility.FindMassTemplateFileName(_ProjectDocument, idComponentTemplate, ref strGenericSideWalkMassFormFileName, ref strAdditionalSideWalkMassFormFileName))
      {
        return null;
      }

      if (m_CurrentLeg == null)
      {
        return null;
      }

      // Set temp path location
      string strTempPath = System.IO.Path.GetTempPath();
      // Uses a product subfolder of the system temp folder, created if absent; with no temp path,
      // the support path from the registry paths is used instead.
      if (!System.String.IsNullOrEmpty(strTempPath))
      {
        strTempPath = strTempPath + @"\Autodesk\Site Designer for Revit\";
        if (!Directory.Exists(strTempPath))
        {
          Directory.CreateDirectory(strTempPath);
        }
      }
      else
      {
        ApplicationUtility.RegistryPaths.GetSupportPath(String.Empty, ref strTempPath);
      }

      //Setup the leg info for the mass start point
      double dLegOffset = 0;
      Double dLegDirection = 0;
      Eps_Point LegStartPnt = new Eps_Point(m_CurrentLeg.LegStartPnt);

      // Distance and direction from the leg start to the origin; moving the leg by them brings its
      // start to (0,0), and the z shift by minus the start height brings it to height 0. For a
      // start at (30,40,5), the offset is 50, so the leg moves 50 toward the origin and down 5.
      EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(LegStartPnt, new Eps_Point(0, 0, 0), ref dLegOffset);
      EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(LegStartPnt, new Eps_Point(0, 0, 0), ref dLegDirection);

      //move the leg to the origin
      m_MassLeg = m_CurrentLeg.MoveLeg(dLegDirection, dLegOffset, -LegStartPnt.z);

      //Do the same for the intersection containers
      if (m_IntersectionContainers != null && m_IntersectionContainers.Count > 0)
      {
        // Every intersection profile point and both offset legs get the same move as the leg, so
        // they stay aligned with the mass leg; the points are replaced inside the shared lists
        // rather than copied.
        Eps_Point _NewPoint = new Eps_Point();
        for (int i = 0; i < m_IntersectionContainers.Count; i++)
        {
          for (int j = 0; j < m_IntersectionContainers[i].Profiles.Count; j++)
          {
            for (int k = 0; k < m_IntersectionContainers[i].Profiles[j].Points.Count; k++)
            {
              // Same normalized direction and offset as the leg move above; the start height is
              // subtracted on the next line, so the profiles and the mass leg share one coordinate
              // frame.
              EPShared.eplGeoE_CalcPolarToXY(m_IntersectionContainers[i].Profiles[j].Points[k], EPShared.eplGeoE_NormalizeRadians(dLegDirection), dLegOffset, ref _NewPoint);

              _NewPoint.z -= LegStartPnt.z;

              m_IntersectionContainers[i].Profiles[j].Points[k] = new Eps_Point(_NewPoint);
            }
          }

          //LegOffset profiles
          if (m_IntersectionContainers[i].LeftOffsetLeg != null)
          {
            m_IntersectionContainers[i].LeftOffsetLeg = m_IntersectionContainers[i].LeftOffsetLeg.MoveLeg(dLegDirection, dLegOffset, -LegStartPnt.z);
          }

          if (m_IntersectionContainers[i].RightOffsetLeg != null)
          {
            m_IntersectionContainers[i].RightOffsetLeg = m_IntersectionContainers[i].RightOffsetLeg.MoveLeg(dLegDirection, dLegOffset, -LegStartPnt.z);
          }
        }
      }

      // Every station and frame helper below measures on this split leg, not on the current leg.
      m_MassLeg = m_MassLeg.SplitArcsInLeg();
      // New family document from the main template; its edits are made inside
      // m_TransactionContainer.
      m_MassDocument = _ProjectDocument.Application.NewFamilyDocument(strGenericSideWalkMassFormFileName);
      m_TransactionContainer = new TransactionContainer(m_MassDocument);

      m_TransactionContainer.Start(EPShared.LocalRM.GetString("CreateMassFormTransaction") + " " + _strSiteComponentName);

      // These Revit failure definitions are handed to the container's failure handling for this
      // transaction; the same list is reused for the curb document's transaction.
      List<FailureDefinitionId> exceptions = new List<FailureDefinitionId>();
      exceptions.Add(BuiltInFailures.InaccurateFailures.InaccurateLine);
      exceptions.Add(BuiltInFailures.InaccurateFailures.InaccurateMassingSketchLine);
      exceptions.Add(BuiltInFailures.OverlapFailures.CurvesOverlap);
      exceptions.Add(BuiltInFailures.JoinElementsFailures.CannotJoinElements);
      exceptions.Add(BuiltInFailures.MassFailures.CannotMergeGeometry);
      m_TransactionContainer.FailureHandlingOptions(exceptions);
      m_TransactionContainer.BeginTransaction();

      // The family type named after the component is made inside the transaction, before any loft
      // geometry.
      m_MassDocument.FamilyManager.NewType(_strSiteComponentName);

      List<Autodesk.Revit.DB.Form> LoftFormList = null;

      // The subclass builds its loft inside the open transaction and returns the forms it made;
      // null or empty means nothing was built.
      if (this is SidewalkForm)
      {
        SidewalkForm _SideForm = (SidewalkForm)this;
        LoftFormList = _SideForm.CreateLoftFormWithParameters();
      }
      else if (this is StreetForm)
      {
        StreetForm _StreetForm = (StreetForm)this;

        //Before creating the loft..lets see if there is a Curb Displayed
        if (_StreetForm.StreetFamilySymbol != null)
        {
          // A curb display value other than 0 opens the curb family document from the additional
          // template, with its own started transaction and family type, before the street loft is
          // made.
          Parameter _DisplayParam = _StreetForm.StreetFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbDisplayParameter);
          if (_DisplayParam != null)
          {
            if (_DisplayParam.AsInteger() != 0)
            {
              m_AdditionalMassDocument = _ProjectDocument.Application.NewFamilyDocument(strAdditionalSideWalkMassFormFileName);
              m_AdditionalTransactionContainer = new TransactionContainer(m_AdditionalMassDocument);

              m_AdditionalTransactionContainer.Start(EPShared.LocalRM.GetString("CreateMassFormTransaction") + " " + _strSiteComponentName + " " + EPShared.LocalRM.GetString("StreetCurbDisplayParameter"));
              m_AdditionalTransactionContainer.FailureHandlingOptions(exceptions);
              m_AdditionalTransactionContainer.BeginTransaction();

              m_AdditionalMassDocument.FamilyManager.NewType(_strSiteComponentName + " " + EPShared.LocalRM.GetString("StreetCurbDisplayParameter"));
            }
          }
        }

        LoftFormList = _StreetForm.CreateLoftFormWithParameters();
      }
      else if (this is RetainingWallForm)
      {
        RetainingWallForm _RetainWall = (RetainingWallForm)this;
        LoftFormList = _RetainWall.CreateLoftFormWithParameters();
      }
      else if (this is CurbForm)
      {
        CurbForm _Curb = (CurbForm)this;
        // Only the curb loft receives the starting offset 0, the elevation and the internal point
        // flag.
        LoftFormList = _Curb.CreateLoftFormWithParameters(0, _dElevation, _bUseInternalPoint);
      }

      // Both transactions end before the decision below: an empty loft list rolls both back and
      // returns an empty string, and otherwise both are committed.
      m_TransactionContainer.EndTransaction();
      if (m_AdditionalTransactionContainer != null)
      {
        m_AdditionalTransactionContainer.EndTransaction();
      }

      if (LoftFormList == null || LoftFormList.Count == 0)
      {
        m_TransactionContainer.Rollback();
        if (m_AdditionalTransactionContainer != null)
        {
          m_AdditionalTransactionContainer.Rollback();
        }

        return string.Empty;
      }
      else
      {
        m_TransactionContainer.Commit();
        if (m_AdditionalTransactionContainer != null)
        {
          m_AdditionalTransactionContainer.Commit();
        }
      }

      // Scale of 0 to 10 for the saving, loading, placing and material steps below.
      m_ProgressBarForm = new ProgressBarForm();
      m_ProgressBarForm.ShowForm();
      m_ProgressBarForm.Refresh();
      m_ProgressBarForm.MinValue = 0;
      m_ProgressBarForm.MaxValue = 10;
      if (this is SidewalkForm)
      {
        m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarPlacingSidewalkMassMessage");
      }
      else if (this is RetainingWallForm)
      {
        m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarPlacingRetainingWallMassMessage");
      }
      else if (this is StreetForm)
      {
        m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarPlacingStreetMassMessage");
      }
      else if (this is CurbForm)
      {
        m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarPlacingCurbMassMessage");
      }

      SaveAsOptions _SaveAs = new SaveAsOptions();
      _SaveAs.OverwriteExistingFile = true;
      // The family is saved to the temp folder as the component name plus .rfa, overwriting any
      // older file, then closed without saving again, because the project loads it from that file.
      m_MassDocument.SaveAs(Path.Combine(strTempPath, _strSiteComponentName + ".rfa"), _SaveAs);
      m_MassDocument.Close(false);

      if (m_AdditionalMassDocument != null)
      {
        SaveAsOptions _SaveAdditionalAs = new SaveAsOptions();
        _SaveAdditionalAs.OverwriteExistingFile = true;
        m_AdditionalMassDocument.SaveAs(Path.Combine(strTempPath, _strSiteComponentName + " " + EPShared.LocalRM.GetString("StreetCurbDisplayParameter") + ".rfa"), _SaveAdditionalAs);
        m_AdditionalMassDocument.Close(false);
      }

      m_ProgressBarForm.UpdateProgressBar(1);

      FamilySymbol symLoft = null;
      FamilySymbol symAdditionalLoft = null;
      // Loads the saved family into the project and gets its type by the component name; the main
      // transaction container is passed by ref for this work in the project document.
      RevitUtility.LoadFamilySymbol(_ProjectDocument, Path.Combine(strTempPath, _strSiteComponentName + ".rfa"), _strSiteComponentName, out symLoft, true, ref m_TransactionContainer);

      if (m_AdditionalMassDocument != null)
      {
        RevitUtility.LoadFamilySymbol(_ProjectDocument, Path.Combine(strTempPath, _strSiteComponentName + " " + EPShared.LocalRM.GetString("StreetCurbDisplayParameter") + ".rfa"), _strSiteComponentName + " " + EPShared.LocalRM.GetString("StreetCurbDisplayParameter"), out symAdditionalLoft, true, ref m_TransactionContainer);
      }

      m_ProgressBarForm.UpdateProgressBar(6);

      // Places the instance at the leg's real start point, which undoes the move to the origin;
      // the level is the active view's generating level.
      FamilyInstance FormLoftFamily = RevitUtility.NewFamilyInstance(_ProjectDocument, LegStartPnt.XYZ, symLoft, null, _ProjectDocument.ActiveView.GenLevel, StructuralType.NonStructural, ref m_TransactionContainer);

      // This UniqueId is the method's result.
      strLoftID = FormLoftFamily.UniqueId;

      FamilyInstance FormAdditionalLoftFamily = null;
      if (symAdditionalLoft != null)
      {
        FormAdditionalLoftFamily = RevitUtility.NewFamilyInstance(_ProjectDocument, LegStartPnt.XYZ, symAdditionalLoft, null, _ProjectDocument.ActiveView.GenLevel, StructuralType.NonStructural, ref m_TransactionContainer);
        _strAdditionalLoftID = FormAdditionalLoftFamily.UniqueId;
      }

      m_ProgressBarForm.UpdateProgressBar(1);

      // Each branch copies the material from the component's family symbol to the parameter of the
      // same name on the placed instance; a branch does nothing when either parameter is absent.
      if (this is SidewalkForm)
      {
        Parameter _SideWalkMaterialParameter = FormLoftFamily.LookupParameter(SITES.Utilities.RevitParameters.SideWalkPavementSurfaceParameter);
        if (_SideWalkMaterialParameter != null)
        {
          SidewalkForm _SideWalkForm = (SidewalkForm)this;

          Parameter _LoftMaterialParameter = _SideWalkForm.SidewalkFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.SideWalkPavementSurfaceParameter);
          if (_LoftMaterialParameter != null)
          {
            int iMaterialID = 0;
            // The symbol stores the material as an element id, or as its integer value (as the
            // family manager makes it), and it is set on the form as an ElementId.
            iMaterialID = _LoftMaterialParameter.StorageType == StorageType.ElementId ? _LoftMaterialParameter.AsElementId().IntegerValue : _LoftMaterialParameter.AsInteger();
            _SideWalkMaterialParameter.Set(new ElementId(iMaterialID));
          }
        }
      }
      else if (this is RetainingWallForm)
      {
        Parameter _WallMaterialParameter = FormLoftFamily.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallMaterialParameter);
        if (_WallMaterialParameter != null)
        {
          RetainingWallForm _WallWallForm = (RetainingWallForm)this;
          Parameter _LoftMaterialParameter = _WallWallForm.RetainingWallFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallMaterialParameter);
          if (_LoftMaterialParameter != null)
          {
            int iMaterialID = 0;
            iMaterialID = _LoftMaterialParameter.StorageType == StorageType.ElementId ? _LoftMaterialParameter.AsElementId().IntegerValue : _LoftMaterialParameter.AsInteger();
            _WallMaterialParameter.Set(new ElementId(iMaterialID));
          }
        }
      }
      else if (this is StreetForm)
      {
        Parameter _StreetMaterialParameter = FormLoftFamily.LookupParameter(SITES.Utilities.RevitParameters.StreetPavementSurfaceParameter);
        if (_StreetMaterialParameter != null)
        {
          StreetForm _StreetForm = (StreetForm)this;
          Parameter _LoftMaterialParameter = _StreetForm.StreetFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.StreetPavementSurfaceParameter);
          if (_LoftMaterialParameter != null)
          {
            int iMaterialID = 0;
            iMaterialID = _LoftMaterialParameter.StorageType == StorageType.ElementId ? _LoftMaterialParameter.AsElementId().IntegerValue : _LoftMaterialParameter.AsInteger();
            _StreetMaterialParameter.Set(new ElementId(iMaterialID));
          }
        }

        // The curb instance takes its curb material from the street symbol, not from a curb
        // symbol.
        if (FormAdditionalLoftFamily != null)
        {
          _StreetMaterialParameter = FormAdditionalLoftFamily.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbMaterialParameter);
          if (_StreetMaterialParameter != null)
          {
            StreetForm _StreetForm = (StreetForm)this;
            Parameter _LoftMaterialParameter = _StreetForm.StreetFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbMaterialParameter);
            if (_LoftMaterialParameter != null)
            {
              int iMaterialID = 0;
              iMaterialID = _LoftMaterialParameter.StorageType == StorageType.ElementId ? _LoftMaterialParameter.AsElementId().IntegerValue : _LoftMaterialParameter.AsInteger();
              _StreetMaterialParameter.Set(new ElementId(iMaterialID));
            }
          }
        }
      }
      else if (this is CurbForm)
      {
        // A curb reads and writes its material through the street curb material parameter name.
        Parameter _CurbMaterialParameter = FormLoftFamily.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbMaterialParameter);
        if (_CurbMaterialParameter != null)
        {
          CurbForm _CurbForm = (CurbForm)this;
          Parameter _LoftMaterialParameter = _CurbForm.CurbFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbMaterialParameter);
          if (_LoftMaterialParameter != null)
          {
            int iMaterialID = 0;
            iMaterialID = _LoftMaterialParameter.StorageType == StorageType.ElementId ? _LoftMaterialParameter.AsElementId().IntegerValue : _LoftMaterialParameter.AsInteger();
            _CurbMaterialParameter.Set(new ElementId(iMaterialID));
          }
        }
      }

      m_ProgressBarForm.UpdateProgressBar(1);

      // After loading, the temp .rfa files written here are deleted, and then every .rfa left in
      // the temp folder, including any that this call did not write.
      System.IO.File.Delete(Path.Combine(strTempPath, _strSiteComponentName + ".rfa"));
      if (m_AdditionalMassDocument != null)
      {
        File.Delete(Path.Combine(strTempPath, _strSiteComponentName + " " + EPShared.LocalRM.GetString("StreetCurbDisplayParameter") + ".rfa"));
      }

      DirectoryInfo di = new DirectoryInfo(strTempPath);
      if (Directory.Exists(strTempPath))
      {
        FileInfo[] rgFiles = di.GetFiles("*.rfa");
        foreach (FileInfo fi in rgFiles)
        {
          fi.Delete();
        }
      }

      // Fills the bar and holds it for 300 ms before closing.
      m_ProgressBarForm.SetMaxValue();
      System.Threading.Thread.Sleep(300);
      m_ProgressBarForm.Close();

      return strLoftID;
    }

    /// <summary>
    /// Non-mass path: repeats CreateForm's move of the leg and intersection data to the origin,
    /// then hands the geometry work to the virtual overload. It returns that overload's result, or
    /// an empty string when there is no leg.
    /// </summary>
    public string CreateElement(Document _ProjectDocument, string _strSiteComponentName, bool _bUseInternalPoint, double _dElevation, ref string _strAdditionalLoftID)
    {
      string strLoftID = string.Empty;
      _strAdditionalLoftID = string.Empty;
      if (m_CurrentLeg == null)
      {
        return string.Empty;
      }

      //Setup the leg info for the mass start point
      double dLegOffset = 0;
      Double dLegDirection = 0;
      // Kept in a field, unlike CreateForm's local start point, because NewDirectShape moves the
      // finished shape back by it.
      m_LegInsertPoint = new Eps_Point(m_CurrentLeg.LegStartPnt);

      EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(m_LegInsertPoint, new Eps_Point(0, 0, 0), ref dLegOffset);
      EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(m_LegInsertPoint, new Eps_Point(0, 0, 0), ref dLegDirection);

      //move the leg to the origin
      m_MassLeg = m_CurrentLeg.MoveLeg(dLegDirection, dLegOffset, -m_LegInsertPoint.z);

      //Do the same for the intersection containers
      if (m_IntersectionContainers != null && m_IntersectionContainers.Count > 0)
      {
        Eps_Point _NewPoint = new Eps_Point();
        for (int i = 0; i < m_IntersectionContainers.Count; i++)
        {
          for (int j = 0; j < m_IntersectionContainers[i].Profiles.Count; j++)
          {
            for (int k = 0; k < m_IntersectionContainers[i].Profiles[j].Points.Count; k++)
            {
              EPShared.eplGeoE_CalcPolarToXY(m_IntersectionContainers[i].Profiles[j].Points[k], EPShared.eplGeoE_NormalizeRadians(dLegDirection), dLegOffset, ref _NewPoint);

              _NewPoint.z -= m_LegInsertPoint.z;

              m_IntersectionContainers[i].Profiles[j].Points[k] = new Eps_Point(_NewPoint);
            }
          }

          //LegOffset profiles
          if (m_IntersectionContainers[i].LeftOffsetLeg != null)
          {
            m_IntersectionContainers[i].LeftOffsetLeg = m_IntersectionContainers[i].LeftOffsetLeg.MoveLeg(dLegDirection, dLegOffset, -m_LegInsertPoint.z);
          }

          if (m_IntersectionContainers[i].RightOffsetLeg != null)
          {
            m_IntersectionContainers[i].RightOffsetLeg = m_IntersectionContainers[i].RightOffsetLeg.MoveLeg(dLegDirection, dLegOffset, -m_LegInsertPoint.z);
          }
        }
      }

      m_MassLeg = m_MassLeg.SplitArcsInLeg();
      // Starting offset 0 is fixed here. A null or empty result from the overload (the base one
      // returns null) ends the call before any progress bar is shown.
      strLoftID = CreateElement(_ProjectDocument, ref _strAdditionalLoftID, _strSiteComponentName, 0, _dElevation, _bUseInternalPoint);
      if (strLoftID == null || strLoftID == string.Empty)
      {
        return strLoftID;
      }

      // The bar appears only once the element exists and is filled at once, so it reports
      // completion, not progress.
      m_ProgressBarForm = new ProgressBarForm();
      m_ProgressBarForm.ShowForm();
      m_ProgressBarForm.Refresh();
      m_ProgressBarForm.MinValue = 0;
      m_ProgressBarForm.MaxValue = 10;
      if (this is SidewalkForm)
      {
        m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarPlacingSidewalkMassMessage");
      }
      else if (this is RetainingWallForm)
      {
        m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarPlacingRetainingWallMassMessage");
      }
      else if (this is StreetForm)
      {
        m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarPlacingStreetMassMessage");
      }
      else if (this is CurbForm)
      {
        m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarPlacingCurbMassMessage");
      }

      m_ProgressBarForm.SetMaxValue();
      System.Threading.Thread.Sleep(300);
      m_ProgressBarForm.Close();

      return strLoftID;
    }

    /// <summary>
    /// Overridden by subclasses that build the element without a mass family; the base returns
    /// null, which CreateElement passes on as its result.
    /// </summary>
    public virtual string CreateElement(Document doc, ref string _strAdditionalLoftID, string _strSiteComponentName, double _dStartingOffset, double _dStartingElevation, bool _bUseInternalPoint)
    {
      return null;
    }

    /// <summary>
    /// Turns a point list into a closed ring of lines in m_MassDocument and returns references to
    /// their model curves, ready for a loft. The last point links back to the first, and any edge
    /// whose ends are duplicates within 0.0025 is left out, so a ring whose last point repeats the
    /// first gets no zero-length closing line. The lines must lie in one plane, because the sketch
    /// plane is taken from the loop.
    /// </summary>
    protected ReferenceArray ApplyReferenceArrayProfile(List<Eps_Point> _PointList)
    {
      ReferenceArray _RefArray = new ReferenceArray();
      CurveArray _CurveArray = new CurveArray();
      Line _Line = null;
      int iNextPoint = 0;
      for (int i = 0; i < _PointList.Count; i++)
      {
        if (i == (_PointList.Count - 1))
        {
          iNextPoint = 0;
        }
        else
        {
          iNextPoint = i + 1;
        }

        //Dont duplicate points.
        if (!EPShared.eplGeoE_ArePntsDuplicates3D(_PointList[i], _PointList[iNextPoint], 0.0025))
        {
          _Line = RevitUtility.CreateLine(_PointList[i].XYZ, _PointList[iNextPoint].XYZ, true);
          _CurveArray.Append(_Line);
        }
      }

      // The loop is built only to get the ring's plane for the sketch plane.
      CurveLoop _CurveLoop = new CurveLoop();
      foreach (Curve Crv in _CurveArray)
      {
        _CurveLoop.Append(Crv);
      }

      Plane _Plane = _CurveLoop.GetPlane();
      SketchPlane _MassSketchPlane = SketchPlane.Create(m_MassDocument, _Plane);
      ModelCurve _ModelCurve = null;
      foreach (Curve Crv in _CurveArray)
      {
        _ModelCurve = m_MassDocument.FamilyCreate.NewModelCurve(Crv, _MassSketchPlane);
        _RefArray.Append(_ModelCurve.GeometryCurve.Reference);
      }

      return _RefArray;
    }

    /// <summary>
    /// Same ring as ApplyReferenceArrayProfile, with the same closing edge and duplicate skipping,
    /// but returned as a CurveLoop without drawing anything, so it needs no document; NewLoftSolids
    /// uses it.
    /// </summary>
    protected CurveLoop ApplyCurveLoopProfile(List<Eps_Point> _PointList)
    {
      CurveArray _CurveArray = new CurveArray();
      Line _Line = null;
      int iNextPoint = 0;
      for (int i = 0; i < _PointList.Count; i++)
      {
        if (i == (_PointList.Count - 1))
        {
          iNextPoint = 0;
        }
        else
        {
          iNextPoint = i + 1;
        }

        //Dont duplicate points.
        if (!EPShared.eplGeoE_ArePntsDuplicates3D(_PointList[i], _PointList[iNextPoint], 0.0025))
        {
          _Line = RevitUtility.CreateLine(_PointList[i].XYZ, _PointList[iNextPoint].XYZ, true);
          _CurveArray.Append(_Line);
        }
      }

      CurveLoop _CurveLoop = new CurveLoop();
      foreach (Curve Crv in _CurveArray)
      {
        _CurveLoop.Append(Crv);
      }

      return _CurveLoop;
    }

    /// <summary>
    /// Moves each profile point along the mass leg by _dStation, keeping its offset from the leg
    /// and its height, then draws the ring as ApplyReferenceArrayProfile does. A point at station
    /// 12, offset -3 and z 1.5 with _dStation 0.5 becomes the point at station 12.5, offset -3,
    /// with z still 1.5.
    /// </summary>
    protected ReferenceArray ApplyReferenceArrayProfileAdjustingStation(double _dStation, List<Eps_Point> _PointList)
    {
      ReferenceArray _RefArray = new ReferenceArray();
      CurveArray _CurveArray = new CurveArray();
      Line _Line = null;
      double ProfileZ = 0;
      double dLineStation = 0;
      double dLineOffset = 0;
      Eps_Point RefPnt = new Eps_Point();
      List<Eps_Point> AdjustedPointList = new List<Eps_Point>();
      // Only the list is copied; each entry is then replaced by a new point, so the caller's
      // points are not changed.
      AdjustedPointList.AddRange(_PointList);
      for (int i = 0; i < AdjustedPointList.Count; i++)
      {
        ProfileZ = AdjustedPointList[i].z;
        RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(AdjustedPointList[i], m_MassLeg, ref dLineStation, ref dLineOffset);
        RefPnt = new Eps_Point();
        // The found point takes its height from the leg, so the profile z is put back on the next
        // lines.
        RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(m_MassLeg, dLineStation + _dStation, dLineOffset, ref RefPnt);
        AdjustedPointList[i] = RefPnt; ;
        AdjustedPointList[i].z = ProfileZ;
      }

      int iNextPoint = 0;
      for (int i = 0; i < AdjustedPointList.Count; i++)
      {
        if (i == (_PointList.Count - 1))
        {
          iNextPoint = 0;
        }
        else
        {
          iNextPoint = i + 1;
        }

        //Dont duplicate points.
        if (!EPShared.eplGeoE_ArePntsDuplicates3D(AdjustedPointList[i], AdjustedPointList[iNextPoint], 0.0025))
        {
          _Line = RevitUtility.CreateLine(AdjustedPointList[i].XYZ, AdjustedPointList[iNextPoint].XYZ, true);
          _CurveArray.Append(_Line);
        }
      }

      CurveLoop _CurveLoop = new CurveLoop();
      foreach (Curve Crv in _CurveArray)
      {
        _CurveLoop.Append(Crv);
      }

      Plane _Plane = _CurveLoop.GetPlane();
      SketchPlane _MassSketchPlane = SketchPlane.Create(m_MassDocument, _Plane);
      ModelCurve _ModelCurve = null;
      foreach (Curve Crv in _CurveArray)
      {
        _ModelCurve = m_MassDocument.FamilyCreate.NewModelCurve(Crv, _MassSketchPlane);
        _RefArray.Append(_ModelCurve.GeometryCurve.Reference);
      }

      return _RefArray;
    }

    /// <summary>
    /// The cross-section frames of the mass leg for the street and sidewalk lofts, one list per
    /// leg segment. A frame is the centerline point and the offset vector of one unit to the
    /// right; a line gets frames at its ends, an arc also at eight stations between them. At a
    /// joint the vector follows the mitre, so the profile meets both segments at full width, and
    /// the later segment's frame is moved on by m_dOffsetAdjust so two lofts share no profile.
    /// </summary>
    protected List<List<Eps_Point[]>> GetProfileFrames()
    {
      // Stations run continuously over the segments, with dSegmentStart the sum of the earlier
      // segment lengths. For an open leg of a line of 10 then a line of 5, the first segment gets
      // frames at 0 and 10 (mitred), and the second at 10.01 (mitred) and 15.
      List<List<Eps_Point[]>> FrameList = new List<List<Eps_Point[]>>();
      double dTotalLength = RevitGeometry.eplGeoE_CalcLegListLength(m_MassLeg);
      bool bClosed = m_MassLeg.IsLegClosed();
      double dSegmentStart = 0.0;
      for (Eps_Leg pLeg = m_MassLeg; pLeg != null; pLeg = pLeg.Next)
      {
        double dLength = RevitGeometry.eplGeoE_CalcLegLength(pLeg);
        int nSteps = (pLeg.Arc != null) ? 8 : 1;
        List<Eps_Point[]> Frames = new List<Eps_Point[]>();
        for (int i = 0; i <= nSteps; i++)
        {
          double dJoint = dSegmentStart + dLength * i / nSteps;
          double dStation = dJoint;
          Eps_Point Vector = null;
          // Start frame: mitred at every joint, and on the first segment only for a closed leg,
          // where the joint is with the end of the last segment at the total length and the
          // station is not moved.
          if (i == 0 && (pLeg != m_MassLeg || bClosed))
          {
            Vector = GetMitreVector((pLeg == m_MassLeg) ? dTotalLength : dJoint, dJoint);
            if (pLeg != m_MassLeg)
            {
              dStation += m_dOffsetAdjust;
            }
          }
          else if (i == nSteps && (pLeg.Next != null || bClosed))
          {
            // End frame at a joint: for the last segment of a closed leg, the next segment is the
            // first one, starting at station 0, and this frame is pulled back by m_dOffsetAdjust
            // instead.
            Vector = GetMitreVector(dJoint, (pLeg.Next == null) ? 0.0 : dJoint);
            if (pLeg.Next == null)
            {
              dStation -= m_dOffsetAdjust;
            }
          }
          else
          {
            // Frames inside an arc and at an open end use the plain offset vector.
            Vector = GetOffsetVector(dStation);
          }
          Eps_Point Center = new Eps_Point();
          // The frame point is on the centerline at the station, after any move above.
          RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(m_MassLeg, dStation, 0.0, ref Center);
          Frames.Add(new Eps_Point[] { Center, Vector });
        }
        FrameList.Add(Frames);
        dSegmentStart += dLength;
      }
      return FrameList;
    }

    /// <summary>
    /// The unit vector from the centerline to its right offset at a station.
    /// </summary>
    private Eps_Point GetOffsetVector(double _dStation)
    {
      // Takes the points at offsets 0 and 1 at the station and returns their horizontal
      // difference; z is dropped, so ProfilePoint adds height separately.
      Eps_Point Center = new Eps_Point(), Right = new Eps_Point();
      RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(m_MassLeg, _dStation, 0.0, ref Center);
      RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(m_MassLeg, _dStation, 1.0, ref Right);
      return new Eps_Point(Right.x - Center.x, Right.y - Center.y, 0.0);
    }

    /// <summary>
    /// The mitre vector where the segment ending at _dEndStation meets the one starting at
    /// _dStartStation: scaled so that it lies one unit from both segments.
    /// </summary>
    private Eps_Point GetMitreVector(double _dEndStation, double _dStartStation)
    {
      // Samples the offset direction m_dOffsetAdjust before the end and after the start, so each
      // vector belongs to one segment and not to the joint itself.
      Eps_Point Before = GetOffsetVector(_dEndStation - m_dOffsetAdjust);
      Eps_Point After = GetOffsetVector(_dStartStation + m_dOffsetAdjust);
      // With unit vectors B and A, 1 + B·A is 1 plus the cosine of the turn, and (B + A)/(1 + B·A)
      // projects to exactly 1 on each. A right angle with B (1,0) and A (0,1) gives scale 1 and
      // vector (1,1); a straight joint gives scale 2 and vector (1,0).
      double dScale = 1.0 + Before.x * After.x + Before.y * After.y;
      // Near a full reversal the scale goes to 0 and the mitre grows without bound, so below 0.01
      // the after vector is used instead.
      if (dScale < 0.01)
      {
        return After;
      }
      return new Eps_Point((Before.x + After.x) / dScale, (Before.y + After.y) / dScale, 0.0);
    }

    /// <summary>
    /// The point of a profile at an offset (right positive) and a height from the frame's
    /// centerline point.
    /// </summary>
    protected static Eps_Point ProfilePoint(Eps_Point[] _Frame, double _dOffset, double _dHeight)
    {
      // The offset scales the frame vector, so at a mitred frame the point lands at the given
      // distance from both segments; the height is added to the centerline z.
      return new Eps_Point(_Frame[0].x + _Frame[1].x * _dOffset, _Frame[0].y + _Frame[1].y * _dOffset, _Frame[0].z + _dHeight);
    }

    /// <summary>
    /// The profiles of the intersections: each container's profiles in station order make one
    /// loft (the profile points are already moved with the leg).
    /// </summary>
    protected List<List<List<Eps_Point>>> GetIntersectionProfiles()
    {
      // A container needs at least two profiles of three or more points to give a loft: shorter
      // profiles are dropped, and containers left with fewer than two are skipped. The lists
      // returned are the containers' own point lists.
      List<List<List<Eps_Point>>> LoftProfiles = new List<List<List<Eps_Point>>>();
      if (m_IntersectionContainers != null)
      {
        foreach (IntersectionContainer Container in m_IntersectionContainers)
        {
          List<List<Eps_Point>> Profiles = new List<List<Eps_Point>>();
          foreach (ProfileContainer Profile in Container.Profiles)
          {
            if (Profile.Points != null && Profile.Points.Count > 2)
            {
              Profiles.Add(Profile.Points);
            }
          }
          if (Profiles.Count > 1)
          {
            LoftProfiles.Add(Profiles);
          }
        }
      }
      return LoftProfiles;
    }

    /// <summary>
    /// Lofts each list of profile rings into a form of the mass family. All or nothing: on a
    /// failure the forms made so far are discarded, the message is shown and the list is empty.
    /// </summary>
    protected List<Autodesk.Revit.DB.Form> NewLoftForms(Document _MassDocument, List<List<List<Eps_Point>>> _LoftProfiles, string _strTemplateNotMassMessage)
    {
      List<Autodesk.Revit.DB.Form> FormList = new List<Autodesk.Revit.DB.Form>();
      // ApplyReferenceArrayProfile draws into m_MassDocument, so the field is pointed at the given
      // document for the lofts and set back after them.
      Document SavedMassDocument = m_MassDocument;
      m_MassDocument = _MassDocument;
      try
      {
        foreach (List<List<Eps_Point>> Profiles in _LoftProfiles)
        {
          ReferenceArrayArray RefArrayArray = new ReferenceArrayArray();
          foreach (List<Eps_Point> Profile in Profiles)
          {
            RefArrayArray.Append(ApplyReferenceArrayProfile(Profile));
          }
          // Each entry of _LoftProfiles becomes one solid loft (first argument true) through its
          // rings in list order.
          FormList.Add(_MassDocument.FamilyCreate.NewLoftForm(true, RefArrayArray));
        }
      }
      catch (Autodesk.Revit.Exceptions.ApplicationException Ex)
      {
        // Only Revit application exceptions are caught. The message text, compared without regard
        // to case against the family type error, picks the template-not-mass message key instead
        // of the general one.
        FormList.Clear();
        string strMessage = EPShared.LocalRM.GetString("UnableToCreateMassMessage");
        if (string.Compare(Ex.Message, "The attempted operation is not permitted in this type of family.", true) == 0)
        {
          strMessage = EPShared.LocalRM.GetString(_strTemplateNotMassMessage);
        }
        RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
      }
      m_MassDocument = SavedMassDocument;
      return FormList;
    }

    /// <summary>
    /// The same lofts as solids for a direct shape; empty when one cannot be made.
    /// </summary>
    protected List<GeometryObject> NewLoftSolids(List<List<List<Eps_Point>>> _LoftProfiles, FamilySymbol _FamilySymbol, string _strMaterialParameter)
    {
      List<GeometryObject> SolidList = new List<GeometryObject>();
      SolidOptions SolidOpt = null;
      Parameter MaterialParameter = (_FamilySymbol != null) ? _FamilySymbol.LookupParameter(_strMaterialParameter) : null;
      if (MaterialParameter != null)
      {
        // Material from the symbol, read as an ElementId or an integer according to its storage
        // type, with no graphics style; with no symbol or no parameter, SolidOpt stays null.
        SolidOpt = new SolidOptions(MaterialParameter.StorageType == StorageType.ElementId ? MaterialParameter.AsElementId() : new ElementId(MaterialParameter.AsInteger()), ElementId.InvalidElementId);
      }
      try
      {
        foreach (List<List<Eps_Point>> Profiles in _LoftProfiles)
        {
          List<CurveLoop> CurveLoops = new List<CurveLoop>();
          foreach (List<Eps_Point> Profile in Profiles)
          {
            CurveLoops.Add(ApplyCurveLoopProfile(Profile));
          }
          // A failure on any loft clears the whole list, so the caller gets all solids or none.
          SolidList.Add(GeometryCreationUtilities.CreateLoftGeometry(CurveLoops, SolidOpt));
        }
      }
      catch (Autodesk.Revit.Exceptions.ApplicationException)
      {
        SolidList.Clear();
        RevitMessageBox.Show(EPShared.LocalRM.GetString("UnableToCeateBlendGeometry"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
      }
      return SolidList;
    }

    /// <summary>
    /// One direct shape of the solids, moved from the origin to the leg insert point and named
    /// after the component; returns its UniqueId, or an empty string with no solids.
    /// </summary>
    protected string NewDirectShape(Document _Document, List<GeometryObject> _SolidList, BuiltInCategory _Category, string _strName)
    {
      if (_SolidList == null || _SolidList.Count == 0)
      {
        return string.Empty;
      }
      // The shape is created in the given category, and its ApplicationId is the running add-in's
      // GUID.
      DirectShape Shape = DirectShape.CreateElement(_Document, new ElementId(_Category));
      Shape.ApplicationId = _Document.Application.ActiveAddInId.GetGUID().ToString();
      Shape.SetShape(_SolidList);
      // The solids were made in mass coordinates around the origin, so moving by the insert point
      // puts them at the leg's project position; this needs m_LegInsertPoint set by CreateElement.
      ElementTransformUtils.MoveElement(_Document, Shape.Id, m_LegInsertPoint.XYZ);
      Shape.Name = _strName;
      return Shape.UniqueId;
    }

    /// <summary>
    /// As CurbForm does: one material family parameter bound to the material of every form, and
    /// the forms put on the component's subcategory (its name from the settings, or the default).
    /// </summary>
    protected void AssignMaterialAndSubcategory(Document _MassDocument, List<Autodesk.Revit.DB.Form> _FormList, string _strMaterialParameter, string _strSubcategorySetting, string _strSubcategoryDefault)
    {
      // Nothing is done for a null or empty form list, so no parameter or subcategory is added.
      if (_FormList == null || _FormList.Count == 0)
      {
        return;
      }
      string strSubcategoryName = string.Empty;
      // The subcategory name comes from the setting key, or from the key with "Category" replaced
      // by "Catergory"; if neither exists, the resource default is used and saved under the first
      // key.
      if (!ApplicationUtility.Settings.eplSetE_GetSetting(_strSubcategorySetting, ref strSubcategoryName) &&
          !ApplicationUtility.Settings.eplSetE_GetSetting(_strSubcategorySetting.Replace("Category", "Catergory"), ref strSubcategoryName))
      {
        strSubcategoryName = EPShared.LocalRM.GetString(_strSubcategoryDefault);
        ApplicationUtility.Settings.eplSetE_SetSetting(_strSubcategorySetting, strSubcategoryName);
      }
      Category RootCategory = _MassDocument.OwnerFamily.FamilyCategory;
      Category Subcategory = null;
      // An existing subcategory of the family category with that name is reused; otherwise a new
      // one is created.
      if (RootCategory.SubCategories.Contains(strSubcategoryName))
      {
        Subcategory = RootCategory.SubCategories.get_Item(strSubcategoryName);
      }
      else
      {
        Subcategory = _MassDocument.Settings.Categories.NewSubcategory(RootCategory, strSubcategoryName);
      }
      // One instance material parameter in the materials group; each form's material is bound to
      // it, so setting it on the placed instance sets the material of all the forms.
      FamilyParameter MaterialParameter = _MassDocument.FamilyManager.AddParameter(_strMaterialParameter, BuiltInParameterGroup.PG_MATERIALS, ParameterType.Material, true);
      foreach (Autodesk.Revit.DB.Form CurForm in _FormList)
      {
        Parameter FormMaterial = CurForm.get_Parameter(BuiltInParameter.MATERIAL_ID_PARAM);
        if (FormMaterial != null)
        {
          _MassDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FormMaterial, MaterialParameter);
        }
        CurForm.Subcategory = Subcategory;
      }
    }
  }
}
