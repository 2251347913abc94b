/*
 * Shows a modal dialog that lists either the document's topography surfaces or alignments built
 * from its site component placements and model lines, and copies the rows the user picks into a
 * list owned by the caller. Each constructor stores the caller's list, builds the window, sets
 * localized strings, loads the items for the chosen element type, restores the dialog position and
 * fills the list view. Alignments are built by matching generic model family instances to model
 * lines through a unique ID parameter, grouping the pairs by chain ID, and turning the first line
 * of each group into lines and arcs. Row order in the list view follows the loaded list, so the OK
 * handler maps selected indices straight back to those objects.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using SITES.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DraviLix
{
  /// <summary>
  /// Derives from BaseDialog, which supplies ContextualHelpID and the GetDialogPosition and
  /// SetDialogPosition calls made around the dialog's lifetime.
  /// </summary>
  public class ExportLandXMLTypeList : BaseDialog
  {
    #region Class Member Variables
    /// <summary>
    /// Chooses which list this dialog loads, shows and returns. It is set once by the constructor.
    /// </summary>
    LandXMLElementType m_CurrentType;
    /// <summary>
    /// Alignments built by LoadAlignments. Their order is the row order in the list view.
    /// </summary>
    List<LandXMLAlignment> m_AlignmentList = new List<LandXMLAlignment>();
    /// <summary>
    /// The caller's list from the combine constructor. The OK handler appends the chosen alignments
    /// to it.
    /// </summary>
    List<LandXMLAlignment> m_SelectedAlignmentList;
    /// <summary>
    /// Surfaces found by LoadSurfaces, kept in list view row order.
    /// </summary>
    List<TopographySurfaceContainer> m_SurfaceList;
    /// <summary>
    /// The caller's list from the export constructor. It receives the chosen surfaces.
    /// </summary>
    List<TopographySurfaceContainer> m_SelectedSurfaceList;
    Document m_CurrentDocument;
    /// <summary>
    /// Number of loaded items. The constructors set it after loading, and ElementCount exposes it.
    /// </summary>
    int m_nElementCount;

    string m_strCurrentType = string.Empty;
    List<Autodesk.Revit.DB.View> m_ViewList = new List<Autodesk.Revit.DB.View>();
    /// <summary>
    /// Groups of matched curve and family instance pairs, keyed by chain ID. LoadAlignments fills
    /// it before it builds the alignments.
    /// </summary>
    List<FamilyInstanceComponentWrapper> m_SiteComponentList;
    #endregion

    #region Class Constructor
    #region Constructor to Export
    /// <summary>
    /// Stores the reference to the caller's list, so surfaces that OnButtonOkClicked adds are
    /// visible to the caller after the dialog closes. InitializeComponent must run before
    /// SetupStrings and UpdateListView, because both use the controls it creates.
    /// </summary>
    public ExportLandXMLTypeList( LandXMLElementType _CurrentType, Document _CurrentDocument, ref List<TopographySurfaceContainer> _SurfaceList )
    {
      m_CurrentType = _CurrentType;
      m_CurrentDocument = _CurrentDocument;
      m_SiteComponentList = new List<FamilyInstanceComponentWrapper>();

      m_SurfaceList = new List<TopographySurfaceContainer>();
      m_SelectedSurfaceList = _SurfaceList;

      InitializeComponent();
      ContextualHelpID = "HID_SDimportLandXMLinfo";
      SetupStrings();
      // Any exception while reading the topography is reported with a localized message, and the
      // element count stays at its default of zero.
      if( m_CurrentType == LandXMLElementType.Surface )
      {
        try
        {
          LoadSurfaces();
          m_nElementCount = m_SurfaceList.Count;
        }
        catch( Exception )
        {
          RevitMessageBox.Show( EPShared.LocalRM.GetString( "ErrorParsingXMLFileString" ), EPShared.LocalRM.GetString( "Error" ), MessageBoxIcon.Error );

        }
      }
      else
      {
        try
        {
          // m_AlignmentList still holds only the empty list from its initializer here, so the
          // count is zero.
          m_nElementCount = m_AlignmentList.Count;
        }
        catch( Exception )
        {
          RevitMessageBox.Show( EPShared.LocalRM.GetString( "ErrorParsingXMLFileString" ), EPShared.LocalRM.GetString( "Error" ), MessageBoxIcon.Error );
        }
      }
      // Restores the position kept by BaseDialog. The matching save happens in OnFormClosing.
      GetDialogPosition();
      UpdateListView();
    }
    #endregion

    #region Constructor to Combine
    /// <summary>
    /// Follows the same flow as the export constructor, but for alignments. The caller's alignment
    /// list is kept by reference and later receives the rows chosen in OnButtonOkClicked.
    /// </summary>
    public ExportLandXMLTypeList( LandXMLElementType _CurrentType, Document _CurrentDocument, ref List<LandXMLAlignment> _AlignmentList )
    {
      m_CurrentType = _CurrentType;
      m_CurrentDocument = _CurrentDocument;
      m_AlignmentList = new List<LandXMLAlignment>();
      m_SelectedAlignmentList = _AlignmentList;

      m_SiteComponentList = new List<FamilyInstanceComponentWrapper>();

      InitializeComponent();
      SetupStrings();
      if( m_CurrentType == LandXMLElementType.Surface )
      {
        try
        {
          m_nElementCount = m_SurfaceList.Count;
        }
        catch( Exception )
        {
          RevitMessageBox.Show( EPShared.LocalRM.GetString( "ErrorParsingXMLFileString" ), EPShared.LocalRM.GetString( "Error" ), MessageBoxIcon.Error );
        }
      }
      else
      {
        try
        {
          // Alignment building makes many parameter and geometry calls. Any exception is shown as
          // a localized error, and the list view then shows whatever alignments were added before
          // the failure.
          LoadAlignments();
          m_nElementCount = m_AlignmentList.Count;
        }
        catch( Exception )
        {
          RevitMessageBox.Show( EPShared.LocalRM.GetString( "ErrorParsingXMLFileString" ), EPShared.LocalRM.GetString( "Error" ), MessageBoxIcon.Error );
        }
      }
      GetDialogPosition();
      UpdateListView();
    }
    #endregion
    #endregion

    #region Class Properties
    /// <summary>
    /// Number of items loaded for the current type, or zero when loading failed or found nothing.
    /// </summary>
    public int ElementCount
    {
      get { return m_nElementCount; }
      set { m_nElementCount = value; }
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Releases the designer-owned components only on an explicit dispose, not on the finalizer
      // path.
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }
    #endregion

    #region Class Helper Methods
    /// <summary>
    /// Collects each element that is both of class TopographySurface and in the topography
    /// category, and wraps it in a TopographySurfaceContainer. Collector order becomes the list
    /// view row order.
    /// </summary>
    void LoadSurfaces()
    {
      FilteredElementCollector collector = new FilteredElementCollector( m_CurrentDocument );
      collector = new FilteredElementCollector( m_CurrentDocument );
      IList<Element> topographySurfaces = collector.OfClass( typeof( Autodesk.Revit.DB.Architecture.TopographySurface ) ).OfCategory( BuiltInCategory.OST_Topography ).ToElements();
      foreach( Element CurrentTopographySurface in topographySurfaces )
      {
        TopographySurface topographySurface = CurrentTopographySurface as Autodesk.Revit.DB.Architecture.TopographySurface;
        m_SurfaceList.Add( new TopographySurfaceContainer( m_CurrentDocument.Application, topographySurface, true ) );
      }
    }
    /// <summary>
    /// Builds m_AlignmentList in three stages. It filters generic model family instances by their
    /// parameters, then pairs each with the model line whose UniqueId equals its unique ID
    /// parameter and groups the pairs by chain ID into m_SiteComponentList. Finally it turns the
    /// first line of each group into an alignment with a name, start point, length and geometry.
    /// </summary>
    void LoadAlignments()
    {
      List<Element> findfamInstElems = null;
      Parameter SiteworksIDParameter = null;
      Parameter LocateTypeParameter = null;

      FilteredElementCollector collector = new FilteredElementCollector( m_CurrentDocument );
      collector.OfClass( typeof( FamilyInstance ) ).OfCategory( BuiltInCategory.OST_GenericModel );

      // Keeps family instances whose type's Siteworks ID equals the site component placement ID
      // and whose locate type equals the street ID, and which carry a unique ID parameter. Both
      // IDs are compared case-insensitively as three-digit zero-padded strings, so a value of 5
      // would compare as "005". The assignments inside the where clause reuse the outer Parameter
      // variables.
      var famInstElems = from Element CurrentElement in collector
                         where( ( CurrentElement is FamilyInstance ) &&
                     ( ( SiteworksIDParameter = ( CurrentElement as FamilyInstance ).Symbol.LookupParameter( RevitParameters.SiteworksIDFamilyParameter ) ) != null ) &&
                     ( string.Compare( SiteworksIDParameter.AsString(),
                         Convert.ToInt32( IxnelixID.SiteComponentPlacement ).ToString( "000" ), true ) == 0 ) &&
                     //Filter other FamilyInstanceComponents//
                     ( ( LocateTypeParameter = CurrentElement.LookupParameter( RevitParameters.LocateTypeGenericFamilyParameter ) ) != null ) &&
                     ( string.Compare( LocateTypeParameter.AsString(),
                         Convert.ToInt32( IxnelixID.Street ).ToString( "000" ), true ) == 0 ) &&
                     ( CurrentElement.LookupParameter( RevitParameters.UniqueIDGenericModelFamilyParameter ) != null ) )
                         select CurrentElement;

      findfamInstElems = famInstElems.ToList();

      collector = new FilteredElementCollector( m_CurrentDocument );
      // Candidate model lines. Each matched line is removed from this list when its pair is
      // formed.
      IList<Element> curveElements = collector.OfClass( typeof( CurveElement ) ).OfCategory( BuiltInCategory.OST_Lines ).ToElements();

      FamilyInstanceComponentContainer AddToExistingComponent = null;
      Parameter UniqueIDParameter = null;
      Parameter ChainIDParameter = null;
      bool bFound = false;

      // Re-checks category and parameters for each filtered instance. It also requires a chain ID
      // that is not the empty string, which the query does not test.
      foreach( Element CurrentElement in findfamInstElems )
      {
        FamilyInstance FamInstElem = CurrentElement as FamilyInstance;
        if( FamInstElem != null )
        {
          if( FamInstElem.Category != null )
          {
            if( FamInstElem.Category.Id.IntegerValue == ( int )BuiltInCategory.OST_GenericModel )
            {
              SiteworksIDParameter = FamInstElem.Symbol.LookupParameter( RevitParameters.SiteworksIDFamilyParameter );
              if( SiteworksIDParameter != null )
              {
                LocateTypeParameter = FamInstElem.LookupParameter( RevitParameters.LocateTypeGenericFamilyParameter );
                if( LocateTypeParameter != null )
                {
                  //See if its parameter is a match for sites location type.
                  if( string.Compare( SiteworksIDParameter.AsString(),
                      Convert.ToInt32( IxnelixID.SiteComponentPlacement ).ToString( "000" ), true ) == 0 )
                  {
                    UniqueIDParameter = FamInstElem.LookupParameter( RevitParameters.UniqueIDGenericModelFamilyParameter );
                    if( UniqueIDParameter != null )
                    {
                      ChainIDParameter = FamInstElem.LookupParameter( RevitParameters.ChainIDGenericFamilyParameter );
                      if( ChainIDParameter != null )
                      {
                        if( ChainIDParameter.AsString() != string.Empty )
                        {
                          //Go through the curve list
                          for( int i = 0; i < curveElements.Count; i++ )
                          {
                            Element CurveElement = curveElements[i];
                            if( CurveElement != null )
                            {
                              if( CurveElement.Category != null )
                              {
                                if( CurveElement.Category.Id.IntegerValue == ( int )BuiltInCategory.OST_Lines )
                                {
                                  //Check to see if the unique ID's match Curve == Symbol
                                  if( string.Compare( UniqueIDParameter.AsString(), CurveElement.UniqueId, true ) == 0 )
                                  {
                                    //See we need to add this to an existing group
                                    for( int j = 0; j < m_SiteComponentList.Count; j++ )
                                    {
                                      // Chain IDs are compared case-insensitively, so "A1" and
                                      // "a1" land in the same group. The first matching group
                                      // wins.
                                      if( string.Compare( ChainIDParameter.AsString(),
                                          m_SiteComponentList[j].ChainID, true ) == 0 )
                                      {
                                        bFound = true;
                                        AddToExistingComponent = new FamilyInstanceComponentContainer( CurveElement, FamInstElem );
                                        m_SiteComponentList[j].FamilyContainerList.Add( AddToExistingComponent );
                                        break;
                                      }
                                    }
                                    //If not add a new component
                                    if( !bFound )
                                    {
                                      // No group had this chain ID, so a new wrapper is started
                                      // that holds only this pair.
                                      List<FamilyInstanceComponentContainer> TempStorageList = new List<FamilyInstanceComponentContainer>();
                                      AddToExistingComponent = new FamilyInstanceComponentContainer( CurveElement, FamInstElem );
                                      TempStorageList.Add( AddToExistingComponent );
                                      m_SiteComponentList.Add( new FamilyInstanceComponentWrapper( ChainIDParameter.AsString(), TempStorageList ) );
                                    }
                                    else
                                    {
                                      // Resets the flag so the next matched instance starts its
                                      // group search from not found.
                                      bFound = false;
                                    }
                                    //Remove the curve element from the list
                                    curveElements.RemoveAt( i );
                                    // Stops scanning right after the removal, so shifted indices
                                    // are never read and each line is paired at most once.
                                    break;
                                  }
                                }
                              }
                            }
                          }
                          // With no lines left no further instance can match, so the outer loop
                          // ends early.
                          if( curveElements.Count == 0 )
                          {
                            break;
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      FamilyInstance FormedFamilyInstance = null;
      Element FirstExistingElem = null;

      // Fallback names count only the groups that lack a site component name. With three groups
      // where only the second is named Main, the names are Alignment 1, Main, Alignment 2.
      string szAlignmentName = "Alignment ";
      int nCurrentCount = 1;
      for( int i = 0; i < m_SiteComponentList.Count; i++ )
      {
        LandXMLAlignment CurrentAlignment = new LandXMLAlignment();
        // Uses only the first existing family instance and element of each group. The group's
        // other pairs do not affect the alignment.
        FormedFamilyInstance = m_SiteComponentList[i].GetFirstExistingFamilyInstance();
        FirstExistingElem = m_SiteComponentList[i].GetFirstExistingElement();
        //Process it to fill out variables.
        if( FormedFamilyInstance != null )
        {
          // Reuses ChainIDParameter to hold the site component name parameter.
          ChainIDParameter = FormedFamilyInstance.LookupParameter( RevitParameters.SiteComponentNameFamilyParameter );
          if( ChainIDParameter != null )
          {
            CurrentAlignment.Name = ChainIDParameter.AsString();
          }
        }
        if( CurrentAlignment.Name == string.Empty )
        {
          CurrentAlignment.Name = szAlignmentName + nCurrentCount.ToString();
          nCurrentCount++;
        }
        //Create the leg
        if( FirstExistingElem != null )
        {
          // First tries to build a leg chain from the element. A null result falls through to
          // reading the element's LocationCurve directly.
          Eps_Leg BaseLeg = RevitGeometry.GetLegFromElementList( null, FirstExistingElem );
          if( BaseLeg == null ) //Item is not a street try other locations.
          {
            LocationCurve TempLocationCurve = FirstExistingElem.Location as LocationCurve;
            Curve TempCurve = null;
            if( TempLocationCurve != null )
            {
              TempCurve = TempLocationCurve.Curve;
              if( TempCurve != null )
              {
                if( TempCurve is Arc )
                {
                  // A single arc becomes the alignment's only curve. Its length is computed from
                  // the radius and delta of the converted arc.
                  Arc TempRevitArc = ( Arc )TempCurve;
                  Eps_Arc TempArc = new Eps_Arc( TempRevitArc );
                  CurrentAlignment.StartPoint = TempArc.StartPnt;
                  CurrentAlignment.Length = ValueConversion.ToString( EPShared.eplGeoE_SolveArcLenByRadiusAndDelta( TempArc.Radius, TempArc.Delta ) );
                  CurrentAlignment.Curves.Add( TempArc );
                }
                else if( TempCurve is Line )
                {
                  // Length is set only when the horizontal distance call returns 0. Otherwise
                  // Length keeps its previous value, but the line is still added.
                  Eps_Line TempLine = new Eps_Line();
                  TempLine.StartPnt = new Eps_Point( TempCurve.GetEndPoint( 0 ) );
                  TempLine.EndPnt = new Eps_Point( TempCurve.GetEndPoint( 1 ) );
                  CurrentAlignment.StartPoint = TempLine.StartPnt;
                  double nlineLength = 0.0;
                  if( EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts( TempLine.StartPnt, TempLine.EndPnt, ref nlineLength ) == 0 )
                  {
                    CurrentAlignment.Length = ValueConversion.ToString( nlineLength );
                  }
                  CurrentAlignment.Lines.Add( TempLine );
                }
                else if( ( TempCurve is Ellipse ) ||
                         ( TempCurve is NurbSpline ) ||
                         ( TempCurve is HermiteSpline ) )
                {
                  // Approximates the ellipse or spline by the point list from Tessellate.
                  IList<XYZ> TempPointList = TempCurve.Tessellate();
                  int nPointCount = TempPointList.Count;
                  Eps_Leg TempBaseLeg = null;
                  //Create the Eps_Leg
                  if( nPointCount > 1 )
                  {
                    Eps_Point LineStartPnt = new Eps_Point();
                    Eps_Point LineEndPnt = new Eps_Point();
                    Eps_Leg TempHoldLeg = null;
                    // Steps two points at a time, so each leg spans every other tessellated point
                    // and the points in between are dropped. With 6 points the loop makes legs 0
                    // to 2 and 2 to 4, and the check after the loop adds 4 to 5. With 5 points the
                    // legs are 0 to 2 and 2 to 4, and no extra leg is needed.
                    for( int j = 0; j < nPointCount; j += 2 )
                    {
                      LineEndPnt = new Eps_Point( TempPointList[j] );
                      // The first pass only seeds LineStartPnt, so legs begin from the second
                      // sampled point.
                      if( j > 0 )
                      {
                        TempHoldLeg = new Eps_Leg();
                        TempHoldLeg.Line = new Eps_Line();
                        TempHoldLeg.Line.StartPnt = LineStartPnt;
                        TempHoldLeg.Line.EndPnt = LineEndPnt;
                        // The first leg becomes the chain head and receives the element. Later
                        // legs are linked after the chain's Last, and the element is then assigned
                        // through Last.
                        if( TempBaseLeg == null )
                        {
                          TempBaseLeg = TempHoldLeg;
                          TempBaseLeg.Element = FirstExistingElem;
                        }
                        else
                        {
                          TempBaseLeg.Last.Next = TempHoldLeg;
                          TempBaseLeg.Last.Element = FirstExistingElem;
                        }
                      }
                      LineStartPnt = LineEndPnt;
                    }
                    // An odd segment count (nPointCount - 1) means the stride skipped the final
                    // tessellated point, so one closing leg runs from the last sampled point to
                    // it. With 2 points the loop builds nothing, and this leg is the whole chain.
                    if( ( nPointCount - 1 ) % 2 != 0 )
                    {
                      TempHoldLeg = new Eps_Leg();
                      TempHoldLeg.Line = new Eps_Line();
                      TempHoldLeg.Line.StartPnt = LineStartPnt;
                      TempHoldLeg.Line.EndPnt = new Eps_Point( TempPointList[nPointCount - 1] );
                      if( TempBaseLeg == null )
                      {
                        TempBaseLeg = TempHoldLeg;
                        TempBaseLeg.Element = FirstExistingElem;
                      }
                      else
                      {
                        TempBaseLeg.Last.Next = TempHoldLeg;
                        TempBaseLeg.Last.Element = FirstExistingElem;
                      }
                    }
                  }
                  // Takes the chain's start point and total leg length, then sorts each leg into
                  // Lines or Curves depending on whether its Line or Arc is set.
                  if( TempBaseLeg != null )
                  {
                    CurrentAlignment.StartPoint = TempBaseLeg.LegStartPnt;
                    CurrentAlignment.Length = ValueConversion.ToString( RevitGeometry.eplGeoE_CalcLegListLength( TempBaseLeg ) );
                    //Fill the list
                    Eps_Leg LegList = TempBaseLeg;
                    while( LegList != null )
                    {
                      if( LegList.Line != null )
                      {
                        CurrentAlignment.Lines.Add( LegList.Line );
                      }
                      else if( LegList.Arc != null )
                      {
                        CurrentAlignment.Curves.Add( LegList.Arc );
                      }
                      LegList = LegList.Next;
                    }
                  }
                }
              }
            }
          }
          else
          {
            // Applies the same copying as the tessellated case to the chain returned by
            // GetLegFromElementList.
            CurrentAlignment.StartPoint = BaseLeg.LegStartPnt;
            CurrentAlignment.Length = ValueConversion.ToString( RevitGeometry.eplGeoE_CalcLegListLength( BaseLeg ) );
            //Fill the list
            Eps_Leg LegList = BaseLeg;
            while( LegList != null )
            {
              if( LegList.Line != null )
              {
                CurrentAlignment.Lines.Add( LegList.Line );
              }
              else if( LegList.Arc != null )
              {
                CurrentAlignment.Curves.Add( LegList.Arc );
              }
              LegList = LegList.Next;
            }
          }
        }
        // Every group yields an alignment, even when no geometry could be read, so m_AlignmentList
        // has one entry per group in m_SiteComponentList.
        m_AlignmentList.Add( CurrentAlignment );
      }
    }
    /// <summary>
    /// Sets the localized button, title and label text for the current type, and stores the
    /// localized type name in m_strCurrentType. The list view gets one details column, sized to the
    /// list width minus 4.
    /// </summary>
    void SetupStrings()
    {
      m_ButtonCancel.Text = EPShared.LocalRM.GetString( "AMP_CancelDialog" );
      m_ButtonOk.Text = EPShared.LocalRM.GetString( "AMP_OKDialog" );
      switch( m_CurrentType )
      {
        case LandXMLElementType.Surface:
          {
            Text = EPShared.LocalRM.GetString( "ToposurfacesToExportDialog" );
            m_strCurrentType = EPShared.LocalRM.GetString( "ToposurfacesString" );
            m_SelectedTypeLabel.Text = EPShared.LocalRM.GetString( "SelectExportTopoSurfaceLabelString" );
          }
          break;
        case LandXMLElementType.Allignment:
          {
            Text = EPShared.LocalRM.GetString( "AlignmentToExportDialog" );
            m_strCurrentType = EPShared.LocalRM.GetString( "AllignmentString" );
            m_SelectedTypeLabel.Text = EPShared.LocalRM.GetString( "SelectExportTopoAlignmentLabelString" );
          }
          break;
      }
      m_LandXMLTypeListView.View = System.Windows.Forms.View.Details;
      m_LandXMLTypeListView.MultiSelect = true;
      List<string> HeaderTitleList = new List<string>();
      m_LandXMLTypeListView.Columns.Add( EPShared.LocalRM.GetString( "NameSubRegionParameter" ) );
      m_LandXMLTypeListView.Columns[0].Width = m_LandXMLTypeListView.Width - 4;
    }
    /// <summary>
    /// Rebuilds the rows from scratch in the same order as m_SurfaceList or m_AlignmentList, with
    /// no sorting or filtering. OnButtonOkClicked relies on each row index equaling its list index.
    /// </summary>
    void UpdateListView()
    {
      m_LandXMLTypeListView.Items.Clear();
      if( m_CurrentType == LandXMLElementType.Surface )
      {
        foreach( TopographySurfaceContainer TempTopographyWrapper in m_SurfaceList )
        {
          ListViewItem TempListItem = new ListViewItem();
          string strName = string.Empty;
          // Labels each surface by its Mark parameter. A missing, null or empty mark shows the
          // localized not available text instead, so several surfaces can share that label.
          Parameter TopographyParameter = ( ( Element )TempTopographyWrapper.TopographySurface ).get_Parameter( BuiltInParameter.ALL_MODEL_MARK );
          if( TopographyParameter != null )
          {
            if( TopographyParameter.AsString() != null )
            {
              if( TopographyParameter.AsString() != string.Empty )
              {
                strName = TopographyParameter.AsString();
              }
            }
          }
          if( strName != string.Empty )
          {
            TempListItem = m_LandXMLTypeListView.Items.Add( strName );
            TempListItem.Tag = strName;
          }
          else
          {
            TempListItem = m_LandXMLTypeListView.Items.Add( EPShared.LocalRM.GetString( "NotAvailableString" ) );
            TempListItem.Tag = EPShared.LocalRM.GetString( "NotAvailableString" );
          }
        }
      }
      else
      {
        foreach( LandXMLAlignment TempAlignment in m_AlignmentList )
        {
          ListViewItem TempListItem = new ListViewItem();
          // Each alignment row shows its name, and the same name is stored in Tag.
          TempListItem = m_LandXMLTypeListView.Items.Add( TempAlignment.Name );
          TempListItem.Tag = ( string )TempAlignment.Name;
        }
      }
    }
    #endregion

    #region Class Event Handlers
    /// <summary>
    /// Appends each selected item to the caller's list in SelectedIndices order, then sets
    /// DialogResult to OK, which closes the modal dialog. With nothing selected it shows a
    /// localized notice and returns without setting DialogResult, so the dialog stays open.
    /// </summary>
    void OnButtonOkClicked( object sender, EventArgs e )
    {
      DialogResult TempResult = DialogResult.Cancel;
      if( m_CurrentType == LandXMLElementType.Surface )
      {
        if( m_LandXMLTypeListView.SelectedIndices.Count > 0 )
        {
          for( int i = 0; i < m_LandXMLTypeListView.SelectedIndices.Count; i++ )
          {
            // Selected indices index the surface list directly, relying on the row order built by
            // UpdateListView.
            m_SelectedSurfaceList.Add( m_SurfaceList[m_LandXMLTypeListView.SelectedIndices[i]] );
          }
          TempResult = DialogResult.OK;
        }
        else
        {
          RevitMessageBox.Show( EPShared.LocalRM.GetString( "NoSurfacesSelectedToExportString" ), EPShared.LocalRM.GetString( "Error" ), MessageBoxIcon.Asterisk );
          return;
        }
      }
      else
      {
        if( m_LandXMLTypeListView.SelectedIndices.Count > 0 )
        {
          for( int i = 0; i < m_LandXMLTypeListView.SelectedIndices.Count; i++ )
          {
            m_SelectedAlignmentList.Add( m_AlignmentList[m_LandXMLTypeListView.SelectedIndices[i]] );
          }
          TempResult = DialogResult.OK;
        }
        else
        {
          RevitMessageBox.Show( EPShared.LocalRM.GetString( "NoAlignmentSelectedToExportString" ), EPShared.LocalRM.GetString( "Error" ), MessageBoxIcon.Asterisk );
          return;
        }
      }
      DialogResult = TempResult;
    }
    /// <summary>
    /// Closes the dialog without adding anything to the caller's list.
    /// </summary>
    void OnButtonCancelClicked( object sender, EventArgs e )
    {
      DialogResult = DialogResult.Cancel;
    }
    /// <summary>
    /// Saves the dialog position whenever the form closes, whether through OK, Cancel or the window
    /// frame.
    /// </summary>
    void OnFormClosing( object sender, FormClosingEventArgs e )
    {
      SetDialogPosition();
    }
    #endregion

    #region Component Designer Generated Code

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
    /// <summary>
    /// Details-view list with multi-select turned on by SetupStrings. Its rows follow the loaded
    /// surface or alignment list.
    /// </summary>
    private System.Windows.Forms.ListView m_LandXMLTypeListView;
    private Button m_ButtonOk;
    private Button m_ButtonCancel;
    Label m_SelectedTypeLabel;

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_LandXMLTypeListView = new System.Windows.Forms.ListView();
      this.m_ButtonOk = new System.Windows.Forms.Button();
      this.m_ButtonCancel = new System.Windows.Forms.Button();
      this.m_SelectedTypeLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // m_LandXMLTypeListView
      // 
      this.m_LandXMLTypeListView.FullRowSelect = true;
      this.m_LandXMLTypeListView.Location = new System.Drawing.Point( 12, 34 );
      this.m_LandXMLTypeListView.Name = "m_LandXMLTypeListView";
      this.m_LandXMLTypeListView.Size = new System.Drawing.Size( 334, 186 );
      this.m_LandXMLTypeListView.TabIndex = 0;
      this.m_LandXMLTypeListView.UseCompatibleStateImageBehavior = false;
      // 
      // m_ButtonOk
      // 
      this.m_ButtonOk.Location = new System.Drawing.Point( 190, 226 );
      this.m_ButtonOk.Name = "m_ButtonOk";
      this.m_ButtonOk.Size = new System.Drawing.Size( 75, 23 );
      this.m_ButtonOk.TabIndex = 1;
      this.m_ButtonOk.Text = "Ok";
      this.m_ButtonOk.UseVisualStyleBackColor = true;
      this.m_ButtonOk.Click += new System.EventHandler( this.OnButtonOkClicked );
      // 
      // m_ButtonCancel
      // 
      this.m_ButtonCancel.Location = new System.Drawing.Point( 271, 226 );
      this.m_ButtonCancel.Name = "m_ButtonCancel";
      this.m_ButtonCancel.Size = new System.Drawing.Size( 75, 23 );
      this.m_ButtonCancel.TabIndex = 2;
      this.m_ButtonCancel.Text = "Cancel";
      this.m_ButtonCancel.UseVisualStyleBackColor = true;
      this.m_ButtonCancel.Click += new System.EventHandler( this.OnButtonCancelClicked );
      // 
      // m_SelectedTypeLabel
      // 
      this.m_SelectedTypeLabel.AutoSize = true;
      this.m_SelectedTypeLabel.Location = new System.Drawing.Point( 12, 9 );
      this.m_SelectedTypeLabel.Name = "m_SelectedTypeLabel";
      this.m_SelectedTypeLabel.Size = new System.Drawing.Size( 35, 13 );
      this.m_SelectedTypeLabel.TabIndex = 3;
      this.m_SelectedTypeLabel.Text = "label1";
      // 
      // ExportLandXMLTypeList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size( 358, 261 );
      this.Controls.Add( this.m_SelectedTypeLabel );
      this.Controls.Add( this.m_ButtonCancel );
      this.Controls.Add( this.m_ButtonOk );
      this.Controls.Add( this.m_LandXMLTypeListView );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MinimumSize = new System.Drawing.Size( 364, 287 );
      this.Name = "ExportLandXMLTypeList";
      this.Text = "LandXMLTypeList";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.OnFormClosing );
      this.ResumeLayout( false );
      this.PerformLayout();
      this.AcceptButton = m_ButtonOk;
      this.CancelButton = m_ButtonCancel;
    }
    #endregion
  }
}
