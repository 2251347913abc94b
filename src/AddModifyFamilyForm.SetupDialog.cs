/*
 * Lays out part of the family parameter dialog and reacts to its slope and tab controls. Two
 * layout routines size and place a preview image, the parameter list, a unit label, a slope-unit
 * combo box and OK/Cancel buttons from fixed pixel sizes, adjusted by Windows version. One routine
 * handles general families, and the other hosts the street parameters in a tab control. A separate
 * routine fills m_GlobalListView with one default name/value row per parameter for a new type.
 * When the slope unit or the street tab changes, the shared slope fields are refreshed and
 * FindIndexInListView rescans m_ParameterListView, passing each matching slope row's index to
 * HandleSlopes.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;

using SITES.Utilities;

using Point = System.Drawing.Point;
using Color = System.Drawing.Color;
using View = System.Windows.Forms.View;

#endregion

namespace DraviLix
{
    //=========================================================================
	//CLASS
	//=========================================================================
	/// <summary>
	/// AddModifyFamilyForm
	/// </summary>
	public partial class AddModifyFamilyForm : BaseDialog
	{

		#region "Event Handling"

        //=====================================================================
        /// <summary>
        /// OnSlopeUnitsChanged()
        /// </summary>
        private void OnSlopeUnitsChanged( object sender, EventArgs e )
        {
            // The combo box index is used directly as an index into m_SlopeUnits, so both must
            // list the slope units in the same order. A selected index of -1, meaning nothing is
            // selected, would be out of range.
            m_CurrentSlopeDisplayUnitType = m_SlopeUnits[ m_SlopeComboBox.SelectedIndex ];
            
            // Udpate the accuracy value
            m_dCurrentSlopeAccuracy = RevitGeometry.GetSlopeAccuracy( m_CurrentSlopeDisplayUnitType );
            
            // Runs while m_PreviousSlopeDisplayUnitType still holds the unit selected before this
            // change, and the current unit and accuracy fields already hold the new ones, so both
            // are available while the slope rows are handled.
            FindIndexInListView();
            // Updated last, so that at the next selection change this field names the unit that
            // was selected before that change.
            m_PreviousSlopeDisplayUnitType = m_CurrentSlopeDisplayUnitType;
        }

        //=====================================================================
        /// <summary>
        /// FindIndexInListView()
        /// </summary>
        private void FindIndexInListView()
        {
            // Collects the localized display names of the slope parameters for the current family
            // type. The scan below matches these against the text shown in the list view, not
            // against internal parameter names.
            List<string> stringList = new List<string>();

            switch ( m_FamilyType )
            {
                // Streets carry four slope parameters, including the gutter slope that curbs also
                // use.
                case IxnelixID.Street:
                    stringList.Add( EPShared.LocalRM.GetString( "StreetCrossSlopeParameter" ) );
                    stringList.Add( EPShared.LocalRM.GetString( "StreetCutSlopeParameter" ) );
                    stringList.Add( EPShared.LocalRM.GetString( "StreetFillSlopeParameter" ) );
                    stringList.Add( EPShared.LocalRM.GetString( "StreetGutterSlopeParameter" ) );
                    break;
                case IxnelixID.Curb:
                    stringList.Add( EPShared.LocalRM.GetString( "StreetGutterSlopeParameter" ) );
                    break;
                case IxnelixID.Sidewalk:
                    stringList.Add( EPShared.LocalRM.GetString( "SideWalkCutSlopeParameter" ) );
                    stringList.Add( EPShared.LocalRM.GetString( "SideWalkFillSlopeParameter" ) );
                    break;
                case IxnelixID.RetainingWall:
                    stringList.Add( EPShared.LocalRM.GetString( "RetainingWallCutSlopeParameter" ) );
                    stringList.Add( EPShared.LocalRM.GetString( "RetainingWallFillSlopeParameter" ) );
                    break;
                case IxnelixID.SoftTerrain:
                    stringList.Add( EPShared.LocalRM.GetString( "SoftTerrainCutSlopeParameter" ) );
                    stringList.Add( EPShared.LocalRM.GetString( "SoftTerrainFillSlopeParameter" ) );
                    break;
                // Steps, parking lots and any other family type leave the list empty, so the scan
                // below finds nothing and HandleSlopes is never called.
                case IxnelixID.Steps:
                    break;
                case IxnelixID.ParkingLot:
                    break;
                default:
                    break;
            }

            // Revit does not return us parameter names but returns us Display names
            foreach ( string stringToCompare in stringList )
            {
                // Every row is checked against every name, and the loop does not stop at the first
                // hit, so a name shown on several rows calls HandleSlopes once per row.
                // Items.Count is re-read on each pass, so the loop follows any change in the
                // number of rows.
                for ( int i = 0; i < m_ParameterListView.Items.Count; i++ )
                {
                    // Sub-item 0 holds the visible parameter name that is compared below.
                    string stringName = m_ParameterListView.Items[ i ].SubItems[ 0 ].Text;
                    // Reading sub-item 1 requires every row to carry a value column. On a row that
                    // has only its name sub-item, the indexer throws ArgumentOutOfRangeException.
                    string stringValue = m_ParameterListView.Items[ i ].SubItems[ 1 ].Text;

                    // The comparison ignores case, so display text that differs from the resource
                    // string only in letter case still matches.
                    if ( string.Compare( stringName, stringToCompare, true ) == 0 )
                    {
                        // Only the row index in m_ParameterListView is passed on. The name and
                        // value read above are not handed to the handler.
                        HandleSlopes( i );
                    }
                }
            }
        }

        //=====================================================================
        /// <summary>
        /// SetupDlg()
        /// </summary>
        private void SetupDlg( out int nListViewColumnWidth, out int nTotalListViewHeight, out int nTotalDlgHeight )
        {
            // Local(s)
            //
            int nLabelHeight = 21;
            // Pixel heights of one list row and of the column header. These defaults are kept for
            // Windows major version 5 and for any major version other than 5 or 6.
            int nListItemHeight = 15;
            int nListColumnHeight = 17;
            int nUnitControlsHeight = 23;

            // Each of the two list columns gets this width, making the list view 430 pixels wide.
            // The preview box is also given this width before its image sizes it.
            nListViewColumnWidth = 215;
            // The height estimate uses one row per entry in m_ParameterList.
            int nParamCount = m_ParameterList.Count;
            // Serves as the margin from the form's top-left corner and as the gap between the
            // preview and the list.
            int nTempX = 10;
            int nTempY = 10;

            // Note that the XP preview box is white, whereas the Vista/Win7 is gray!
            Version version = Environment.OSVersion.Version;

            // XP SP3(major 5 minor 1)
            if ( version.Major == 5 )
            {
                // Major version 5 keeps the default sizes, since these assignments restate the
                // initial values.
                nListItemHeight = 15;
                nListColumnHeight = 17;
            }
            // Vista / Win7
            else if ( version.Major == 6 )
            {
                // Vista (major 6 minor 0)
                if ( version.Minor == 0 )
                {
                    // Major 6, minor 0 uses 18-pixel rows and a 24-pixel header.
                    nListItemHeight = 18;
                    nListColumnHeight = 24;
                }
                else // (Windows7)
                {
                    // Any other minor version of major 6 uses 21-pixel rows and a 24-pixel header.
                    nListItemHeight = 21;
                    nListColumnHeight = 24;
                }
            }

            // List height is the header plus one row per parameter. Example with major 6, minor 1
            // and 8 parameters: 24 + 21 × 8 = 192 pixels.
            nTotalListViewHeight = nListColumnHeight + ( nListItemHeight * nParamCount );
            // A first estimate that adds another header height, the 23-pixel unit-control row and
            // three label heights. For the example above: 24 + 192 + 23 + 63 = 302. Both branches
            // below replace it with a value computed from the created controls.
            nTotalDlgHeight = nListColumnHeight + nTotalListViewHeight + nUnitControlsHeight + ( nLabelHeight * 3 );

            // With preview on, the picture sits at the left and the list view to its right.
            // Without it, no picture box is created in this method.
            if ( m_bPreview )
            {
                Image previewImage = null;

                // Picks the image by family type. Steps reuse the street image, and an unlisted
                // type leaves the image null.
                switch ( m_FamilyType )
                {
                    case IxnelixID.Street:
                        previewImage = SITES.Sites_Core.Resources.StreetInfo;
                        break;
                    case IxnelixID.Curb:
                        previewImage = SITES.Sites_Core.Resources.CurbInfo;
                        break;
                    case IxnelixID.Sidewalk:
                        previewImage = SITES.Sites_Core.Resources.SidewalkInfo;
                        break;
                    case IxnelixID.RetainingWall:
                        previewImage = SITES.Sites_Core.Resources.RetainingWallInfo;
                        break;
                    case IxnelixID.Steps:
                        previewImage = SITES.Sites_Core.Resources.StreetInfo;
                        break;
                    case IxnelixID.ParkingLot:
                        previewImage = SITES.Sites_Core.Resources.ParkingLotInfo;
                        break;
                    case IxnelixID.SoftTerrain:

                        previewImage = SITES.Sites_Core.Resources.SoftTerrainInfo;

                        break;
                    default:
                        break;
                }

                // Preview Box
                m_PreviewBox = new PictureBox();
                {
                    m_PreviewBox.Location = new Point( nTempX, nTempY );
                    m_PreviewBox.Width = nListViewColumnWidth;
                    // In AutoSize mode the picture box takes the size of its image, so the width
                    // assigned just above is replaced once the image is set. From then on,
                    // m_PreviewBox.Height is the image's height.
                    m_PreviewBox.SizeMode = PictureBoxSizeMode.AutoSize;
                    m_PreviewBox.Image = previewImage;
                    m_PreviewBox.BorderStyle = BorderStyle.Fixed3D;
                    m_PreviewBox.BackColor = Color.White;
                    m_PreviewBox.Anchor = ( AnchorStyles.Top | AnchorStyles.Left );
                }
                // The preview box is added to the form on its own here. The list view and the
                // bottom-row controls are added together at the end of the method.
                this.Controls.AddRange( new System.Windows.Forms.Control[ 1 ] { m_PreviewBox } );

                // A list shorter than the picture is stretched to the picture's height so both
                // columns end level. A taller list keeps its computed height.
                if ( nTotalListViewHeight < m_PreviewBox.Height )
                {
                    nTotalListViewHeight = m_PreviewBox.Height;
                }

                // Created only after the preview has its size, because both the list height and
                // its x position depend on the preview box.
                m_ParameterListView = new QuantumListView( nListViewColumnWidth * 2, nTotalListViewHeight );
                {
                    // Placed one gap to the right of the preview, at x = preview width + 20, at
                    // the same top margin.
                    m_ParameterListView.Location = new Point( m_PreviewBox.Width + ( 2 * nTempX ), nTempY );
                    m_ParameterListView.View = View.Details;
                    m_ParameterListView.Columns.Add( EPShared.LocalRM.GetString( "Parameter" ) );
                    m_ParameterListView.Columns.Add( EPShared.LocalRM.GetString( "Value" ) );
                    // Each column is one pixel narrower than its 215-pixel share of the 430-pixel
                    // list.
                    m_ParameterListView.Columns[ 0 ].Width = nListViewColumnWidth - 1;
                    m_ParameterListView.Columns[ 1 ].Width = nListViewColumnWidth - 1;
                }

                // Preview Box
                m_PreviewBox.Height = m_ParameterListView.Height;

                // The bottom row starts 7 pixels below the list view, at y = 10 + list height + 7.
                // The unit label lines up with the preview's left edge.
                m_UnitLabel.Location = new Point( m_PreviewBox.Location.X, nTempY + m_ParameterListView.Height + 7 );
                // OK and Cancel are positioned from the list view's left edge (preview width + 20)
                // at fixed offsets of 260 and 340, 80 pixels apart.
                m_ButtonOk.Location = new Point( m_PreviewBox.Width + ( nTempX * 2 ) + 260, nTempY + m_ParameterListView.Height + 7 );
                m_ButtonCancel.Location = new Point( m_PreviewBox.Width + ( nTempX * 2 ) + 340, nTempY + m_ParameterListView.Height + 7 );

                // The label takes the button's height so the bottom row is even. The combo box
                // then copies the label's size.
                m_UnitLabel.Height = m_ButtonOk.Height;
                m_UnitLabel.Width = 150;

                // The combo box sits 5 pixels to the right of the 150-pixel label, on the same y
                // position.
                m_SlopeComboBox.Location = new Point( m_UnitLabel.Location.X + m_UnitLabel.Width + 5, m_UnitLabel.Location.Y );
                m_SlopeComboBox.Height = m_UnitLabel.Height;
                m_SlopeComboBox.Width = m_UnitLabel.Width;

                // Final height is the list view, one button and three label heights. Example: 192
                // + 23 + 63 = 278 pixels for a 23-pixel button.
                nTotalDlgHeight = m_ParameterListView.Height + m_ButtonCancel.Height + ( 3 * nLabelHeight );

                this.Height = nTotalDlgHeight;
                // Width is preview width + 30 + 430, covering the left margin, preview, gap, both
                // list columns and one more margin.
                this.Width = m_PreviewBox.Width + 3 * nTempX + nListViewColumnWidth * 2;
                this.Size = new System.Drawing.Size( ( m_PreviewBox.Width + 3 * nTempX + nListViewColumnWidth * 2 ), nTotalDlgHeight );
                // The form cannot be resized smaller than the layout computed here.
                this.MinimumSize = new Size( this.Width, this.Height );
                // Repaints the form so the new size and picture show at once.
                this.Refresh();
            }
            else
            {
                // No location is assigned to the list view in this branch, so it keeps the
                // position it was constructed with.
                m_ParameterListView = new QuantumListView( nListViewColumnWidth * 2, nTotalListViewHeight );
                {
                    m_ParameterListView.View = View.Details;
                    m_ParameterListView.Columns.Add( EPShared.LocalRM.GetString( "Parameter" ) );
                    m_ParameterListView.Columns.Add( EPShared.LocalRM.GetString( "Value" ) );
                    m_ParameterListView.Columns[ 0 ].Width = nListViewColumnWidth - 1;
                    m_ParameterListView.Columns[ 1 ].Width = nListViewColumnWidth - 1;
                }

                m_UnitLabel.Location = new Point( m_PreviewBox.Location.X, m_ParameterListView.Height + nLabelHeight );
                // OK and Cancel are right-aligned to the list view's width, with a 10-pixel gap
                // between them and one label height below the list. Example: a 430-pixel list and
                // 75-pixel buttons put Cancel at x = 355 and OK at x = 430 − 75 − 10 − 75 = 270.
                m_ButtonOk.Location = new Point( m_ParameterListView.Width - m_ButtonOk.Width - nTempX - m_ButtonCancel.Width, m_ParameterListView.Height + nLabelHeight );
                m_ButtonCancel.Location = new Point( m_ParameterListView.Width - m_ButtonCancel.Width, m_ParameterListView.Height + nLabelHeight );

                m_UnitLabel.Height = m_ButtonOk.Height;
                m_UnitLabel.Width = 150;

                m_SlopeComboBox.Location = new Point( m_UnitLabel.Location.X + m_UnitLabel.Width + 5, m_UnitLabel.Location.Y );
                m_SlopeComboBox.Height = m_UnitLabel.Height;
                m_SlopeComboBox.Width = m_UnitLabel.Width;

                // The height is built the same way as in the preview layout: list height, one
                // button and 63 pixels.
                nTotalDlgHeight = m_ParameterListView.Height + m_ButtonCancel.Height + ( 3 * nLabelHeight );

                this.Height = nTotalDlgHeight;
                // Width is the two columns plus one label height: 430 + 21 = 451 pixels.
                this.Width = ( nListViewColumnWidth * 2 ) + nLabelHeight;
                this.MinimumSize = new Size( this.Width, this.Height );
            }

            // In both layouts, this adds the list view and the bottom-row controls. The preview
            // box, when created, was already added above.
            this.Controls.AddRange( new System.Windows.Forms.Control[ 5 ] { m_ParameterListView, m_UnitLabel, m_ButtonOk, m_ButtonCancel, m_SlopeComboBox } );
        }

        //=====================================================================
        /// <summary>
        /// SetupStreetDlg()
        /// </summary>
        /// <param name="nListViewColumnWidth"></param>
        /// <param name="nListViewTotalHeight"></param>
        /// <param name="nTotalDlgHeight"></param>
        private void SetupStreetDlg( out int nListViewColumnWidth, out int nListViewTotalHeight, out int nTotalDlgHeight )
        {
            // local(s)
            //
            int nLabelHeight = 21;
            // Pixel sizes start at the same defaults as SetupDlg, and the same Windows version
            // checks adjust them below.
            int nListItemHeight = 15;
            int nListColumnHeight = 17;
            int nUnitControlsHeight = 23;

            nListViewColumnWidth = 215;
            // The list height uses a fixed row count of 10, raised to 12 on major version 5,
            // instead of the number of entries in m_ParameterList.
            int nStreetParameterCount = 10;
            int nTempX = 10;
            int nTempY = 10;

            // Note that the XP preview box is white, whereas the Vista/Win7 is gray!
            Version version = Environment.OSVersion.Version;

            // XP SP3
            if ( version.Major == 5 )
            {
                nListItemHeight = 15;
                nListColumnHeight = 17;
                // On major version 5 only the row count changes. Row and header heights stay at
                // their defaults.
                nStreetParameterCount = 12;
            }
            // Vista / Win7
            else if ( version.Major == 6 )
            {
                // Vista
                if ( version.Minor == 0 )
                {
                    // Major 6, minor 0: 18-pixel rows and a 24-pixel header.
                    nListItemHeight = 18;
                    nListColumnHeight = 24;
                }
                // Win7
                else
                {
                    // Any other minor version of major 6: 21-pixel rows and a 24-pixel header.
                    nListItemHeight = 21;
                    nListColumnHeight = 24;
                }
            }

            // Example for major 6, minor 1: 24 + 21 × 10 = 234. For major 5: 17 + 15 × 12 = 197.
            nListViewTotalHeight = nListColumnHeight + ( nListItemHeight * nStreetParameterCount );
            // An estimate only. Both branches below replace it with a value built from the tab
            // control's height.
            nTotalDlgHeight = nListColumnHeight + nListViewTotalHeight + nUnitControlsHeight + ( nLabelHeight * 3 );

            if ( m_bPreview )
            {
                // Every street layout uses the street image, with no switch on family type.
                Image previewImage = SITES.Sites_Core.Resources.StreetInfo;

                // Preview Box
                m_PreviewBox = new PictureBox();
                {
                    m_PreviewBox.Location = new Point( nTempX, nTempY );
                    m_PreviewBox.Width = nListViewColumnWidth;
                    m_PreviewBox.SizeMode = PictureBoxSizeMode.AutoSize;
                    m_PreviewBox.Image = previewImage;
                    m_PreviewBox.BorderStyle = BorderStyle.Fixed3D;
                    m_PreviewBox.BackColor = Color.White;
                    m_PreviewBox.Anchor = ( AnchorStyles.Top | AnchorStyles.Left );
                }
                this.Controls.AddRange( new System.Windows.Forms.Control[ 1 ] { m_PreviewBox } );

                // The list view gets its size and columns here, but no location, and this method
                // does not add it to the form.
                m_ParameterListView = new QuantumListView( nListViewColumnWidth * 2, nListViewTotalHeight );
                {
                    m_ParameterListView.View = View.Details;
                    m_ParameterListView.Columns.Add( EPShared.LocalRM.GetString( "Parameter" ) );
                    m_ParameterListView.Columns.Add( EPShared.LocalRM.GetString( "Value" ) );
                    m_ParameterListView.Columns[ 0 ].Width = nListViewColumnWidth - 1;
                    m_ParameterListView.Columns[ 1 ].Width = nListViewColumnWidth - 1;
                }

                // The tab control takes the list view's place to the right of the preview, one gap
                // past the preview's width.
                m_StreetTabControl.Location = new Point( m_PreviewBox.Width + ( 2 * nTempX ), nTempY );
                // The tab control is 30 pixels wider and 40 pixels taller than the list view.
                // Example: 460 wide, and 274 tall for a 234-pixel list.
                m_StreetTabControl.Size = new Size( ( nListViewColumnWidth * 2 ) + 30, m_ParameterListView.Height + 40 );

                // Preview Box
                m_PreviewBox.Height = ( m_StreetTabControl.Height - 2 );
                // The preview was just made 2 pixels shorter than the tab control. The bottom row
                // starts 7 pixels below the tab control, with the label at the preview's left
                // edge.
                m_UnitLabel.Location = new Point( m_PreviewBox.Location.X, nTempY + m_StreetTabControl.Height + 7 );
                // Offsets of 300 and 381 from the tab control's left edge place the buttons 81
                // pixels apart.
                m_ButtonOk.Location = new Point( m_PreviewBox.Width + ( nTempX * 2 ) + 300, nTempY + m_StreetTabControl.Height + 7 );
                m_ButtonCancel.Location = new Point( m_PreviewBox.Width + ( nTempX * 2 ) + 381, nTempY + m_StreetTabControl.Height + 7 );

                m_UnitLabel.Height = m_ButtonOk.Height;
                m_UnitLabel.Width = 150;

                m_SlopeComboBox.Location = new Point( m_UnitLabel.Location.X + m_UnitLabel.Width + 5, m_UnitLabel.Location.Y );
                m_SlopeComboBox.Height = m_UnitLabel.Height;
                m_SlopeComboBox.Width = m_UnitLabel.Width;

                // Example: a 274-pixel tab control and a 23-pixel button give 274 + 23 + 63 = 360
                // pixels.
                nTotalDlgHeight = m_StreetTabControl.Height + m_ButtonCancel.Height + ( 3 * nLabelHeight );

                this.Height = nTotalDlgHeight;
                // Width is preview + 20 + 430 + 43. The 43 covers the tab control's extra 30
                // pixels plus 13 more.
                this.Width = m_PreviewBox.Width + 2 * nTempX + ( nListViewColumnWidth * 2 ) + 43;
                this.MinimumSize = new Size( this.Width, this.Height );
            }
            else
            {
                m_ParameterListView = new QuantumListView( nListViewColumnWidth * 2, nListViewTotalHeight );
                {
                    m_ParameterListView.View = View.Details;
                    m_ParameterListView.Columns.Add( EPShared.LocalRM.GetString( "Parameter" ) );
                    m_ParameterListView.Columns.Add( EPShared.LocalRM.GetString( "Value" ) );
                    m_ParameterListView.Columns[ 0 ].Width = nListViewColumnWidth - 1;
                    m_ParameterListView.Columns[ 1 ].Width = nListViewColumnWidth - 1;
                }

                // Without preview, the tab control sits 3 pixels in from the top-left corner.
                m_StreetTabControl.Location = new Point( 3, 3 );
                m_StreetTabControl.Size = new Size( ( nListViewColumnWidth * 2 ) + 30, m_ParameterListView.Height + 40 );

                m_UnitLabel.Location = new Point( m_StreetTabControl.Location.X, m_StreetTabControl.Height + nLabelHeight );
                // The buttons use the fixed x positions 299 and 380, not positions derived from
                // the tab control's edge.
                m_ButtonOk.Location = new Point( 299, m_StreetTabControl.Height + nLabelHeight );
                m_ButtonCancel.Location = new Point( 380, m_StreetTabControl.Height + nLabelHeight );

                m_UnitLabel.Height = m_ButtonOk.Height;
                m_UnitLabel.Width = 150;

                m_SlopeComboBox.Location = new Point( m_UnitLabel.Location.X + m_UnitLabel.Width + 5, m_UnitLabel.Location.Y );
                m_SlopeComboBox.Height = m_UnitLabel.Height;
                m_SlopeComboBox.Width = m_UnitLabel.Width;

                nTotalDlgHeight = m_StreetTabControl.Height + m_ButtonCancel.Height + ( 3 * nLabelHeight );

                this.Height = nTotalDlgHeight;
                // Form width is the tab control's 460 pixels plus 13, giving 473.
                this.Width = ( nListViewColumnWidth * 2 ) + 43;
                this.MinimumSize = new Size( this.Width, this.Height );
            }

            // Unlike SetupDlg, this adds the tab control instead of the list view, together with
            // the bottom-row controls.
            this.Controls.AddRange( new System.Windows.Forms.Control[ 5 ] { m_StreetTabControl, m_UnitLabel, m_ButtonOk, m_ButtonCancel, m_SlopeComboBox } );
        }

        //=====================================================================
        /// <summary>
        /// StreetTabControlTabIndexChanged()
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StreetTabControlTabIndexChanged( object sender, EventArgs e )
        {
            // Update info in the street preview box.
            SetupStreetViewInfo( m_StreetTabControl.SelectedTab.Text );
            // SelectedTab must be set for the call above, since it is null on a tab control with
            // no tabs. The list for the chosen tab is refreshed before the slope scan, so the scan
            // sees the rows as this call leaves them.
            UpdateCurrentTabListView();
            // Reapplies slope handling to whichever slope rows are now shown. For a street, all
            // four slope names are checked.
            FindIndexInListView();
        }

        //=====================================================================
        /// <summary>
        /// CheckTypeNameParameter()
        /// </summary>
        /// <param name="_CurrParameter"></param>
        static private bool CheckTypeNameParameter( FamilyParameterWrapper _CurrParameter )
        {
            // Compares the name to the type-name parameter, ignoring case. A null ParameterName
            // compares as unequal, so the method returns false.
            if ( string.Compare( _CurrParameter.ParameterName,
                                 RevitParameters.TypeNamePlantFamilyType,
                                 true ) == 0 )
            {
                return true;
            }

            return false;
        }

        //=====================================================================
        /// <summary>
        /// SetupGlobalListViewInfoForAdd()
        /// </summary>
        private void SetupGlobalListViewInfoForAdd()
        {
            // local(s)
            //
            string stringDisplayName;
            string stringName;
            string stringValue = string.Empty;

            // Use a temporary list view item to build the items.
            ListViewItem currentItem = new ListViewItem();

            // Builds one row per parameter in m_ParameterList order. Each branch below only sets
            // stringValue, and the row itself is added after the whole chain.
            for ( int index = 0; index < m_ParameterList.Count; index++ )
            {
                stringDisplayName = m_ParameterList[ index ].ParameterDisplayName;
                stringName = m_ParameterList[ index ].ParameterName;
                // Reset on every pass, so a parameter that matches none of the branches is still
                // added, with an empty value.
                stringValue = "";

                // PARAMETER: SITEWORKS ID, SKIP IT!
                //
                if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                     RevitParameters.SiteworksIDFamilyParameter,
                                     true ) == 0 )
                {
                    // Skipped before any row is added, so the global list has one row fewer than
                    // m_ParameterList when this parameter is present.
                    continue;
                }
                // PARAMETER: TYPE NAME
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.TypeNamePlantFamilyType,
                                          true ) == 0 )
                {
                    // The type name gets the localized "NewStreet" text whatever m_FamilyType is.
                    stringValue = EPShared.LocalRM.GetString( "NewStreet" );
                }
                // PARAMETER: STREET NUMBER OF LANES
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetNumberOfLanesParameter,
                                          true ) == 0 )
                {
                    // The lane count is plain integer text, formatted with the current culture.
                    stringValue = 2.ToString();
                }
                // PARAMETER: STREET LANE WIDTH
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetLaneWidthParameter,
                                          true ) == 0 )
                {
                    // Length defaults are formatted with m_FormatOptions' display units and
                    // accuracy and the length symbol type. stringValue is passed by ref to receive
                    // the formatted text.
                    RevitGeometry.Units_ConvertDoubleToString( 15.0,
                                                               m_FormatOptions.DisplayUnits,
                                                               m_FormatOptions.Accuracy,
                                                               m_UnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }
                // PARAMETER: STREET PAVEMENT DEPTH
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetPavementDepthParameter,
                                          true ) == 0 )
                {
                    // Pavement depth default of 0.5, formatted with the same length options.
                    RevitGeometry.Units_ConvertDoubleToString( 0.5,
                                                               m_FormatOptions.DisplayUnits,
                                                               m_FormatOptions.Accuracy,
                                                               m_UnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }

                // PARAMETER: STREET BASE SURFACE
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetBaseSurfaceParameter,
                                          true ) == 0 )
                {
                    // Base surface default, formatted with the length options like the other
                    // lengths.
                    RevitGeometry.Units_ConvertDoubleToString( 0.6666666666666666,
                                                               m_FormatOptions.DisplayUnits,
                                                               m_FormatOptions.Accuracy,
                                                               m_UnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }
                // PARAMETER: STREET SUBBASE SURFACE
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetSubbaseSurfaceParameter,
                                          true ) == 0 )
                {
                    RevitGeometry.Units_ConvertDoubleToString( 1.0,
                                                               m_FormatOptions.DisplayUnits,
                                                               m_FormatOptions.Accuracy,
                                                               m_UnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }
                // PARAMETER(SLOPE): STREET GUTTER SLOPE
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetGutterSlopeParameter,
                                          true ) == 0 )
                {
                    // Slope defaults use the current slope unit and accuracy instead of the length
                    // options, so their text depends on which slope unit is selected when this
                    // runs. OnSlopeUnitsChanged keeps those two fields up to date.
                    RevitGeometry.Units_ConvertDoubleToString( 0.03,
                                                               m_CurrentSlopeDisplayUnitType,
                                                               m_dCurrentSlopeAccuracy,
                                                               m_SlopeUnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }
                // PARAMETER(SLOPE): STREET CROSS SLOPE
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetCrossSlopeParameter,
                                          true ) == 0 )
                {
                    // Cross slope default of 0.02, formatted with the current slope unit settings.
                    RevitGeometry.Units_ConvertDoubleToString( 0.02,
                                                               m_CurrentSlopeDisplayUnitType,
                                                               m_dCurrentSlopeAccuracy,
                                                               m_SlopeUnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }
                // PARAMETER(SLOPE): STREET CUT SLOPE, STREET FILL SLOPE
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetCutSlopeParameter,
                                          true ) == 0 ||
                          string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetFillSlopeParameter,
                                          true ) == 0 )
                {
                    // Cut and fill slope share one default, 0.333, formatted with the current
                    // slope unit settings.
                    RevitGeometry.Units_ConvertDoubleToString( 0.333,
                                                               m_CurrentSlopeDisplayUnitType,
                                                               m_dCurrentSlopeAccuracy,
                                                               m_SlopeUnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }
                // PARAMETER: STREET PAVEMENT SURFACE MATERIAL
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetPavementSurfaceParameter,
                                          true ) == 0 )
                {
                    // Looks for a material named "Default", ignoring case, and stores that
                    // material's own name with its stored casing. If several match, the first in
                    // m_AllMaterialList wins, and with no match the value is empty.
                    stringValue = "Default";
                    string strStringToFind = stringValue;

                    IEnumerable<Material> materialList = from SelectedMaterial in m_AllMaterialList
                                                         where ( string.Compare( SelectedMaterial.Name, strStringToFind, true ) == 0 )
                                                         select SelectedMaterial;

                    List<Material> myList = materialList.ToList();

                    if ( myList.Count >= 1 )
                    {
                        stringValue = ( myList.ElementAt( 0 ) ).Name;
                    }
                    else
                    {
                        stringValue = "";
                    }
                }
                // PARAMETER: STREET CURB MATERIAL
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetCurbMaterialParameter,
                                          true ) == 0 )
                {
                    // The same lookup as for the pavement surface material, giving the same result
                    // whenever both parameters are present.
                    stringValue = "Default";
                    string strStringToFind = stringValue;

                    IEnumerable<Material> materialList = from SelectedMaterial in m_AllMaterialList
                                                         where ( string.Compare( SelectedMaterial.Name, strStringToFind, true ) == 0 )
                                                         select SelectedMaterial;

                    List<Material> myList = materialList.ToList();

                    if ( myList.Count >= 1 )
                    {
                        stringValue = ( myList.ElementAt( 0 ) ).Name;
                    }
                    else
                    {
                        stringValue = "";
                    }
                }
                // PARAMETER: STREET CURB DISPLAY
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetCurbDisplayParameter,
                                          true ) == 0 )
                {
                    // Literal text, not taken from the localized resources.
                    stringValue = "No";
                }
                // PARAMETER: ASSEMBLY CODE
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.AssemblyCodeGenericFamilyParameter,
                                          true ) == 0 )
                {
                    // The assembly code starts empty.
                    stringValue = "";
                }
                // PARAMETER: STREET CURB HEIGHT
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetCurbHeightParameter,
                                          true ) == 0 )
                {
                    // Curb height reuses the pavement depth default of 0.5 with the length
                    // options.
                    RevitGeometry.Units_ConvertDoubleToString( 0.5,
                                                               m_FormatOptions.DisplayUnits,
                                                               m_FormatOptions.Accuracy,
                                                               m_UnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }
                // PARAMETER: STREET BOULEVARD WIDTH
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetBoulevardWidthParameter,
                                          true ) == 0 )
                {
                    // Boulevard width default, formatted with the length options.
                    RevitGeometry.Units_ConvertDoubleToString( 7.5,
                                                               m_FormatOptions.DisplayUnits,
                                                               m_FormatOptions.Accuracy,
                                                               m_UnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }
                // PARAMETER: STREET CURB OFFSET
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetCurbOffsetParameter,
                                          true ) == 0 )
                {
                    RevitGeometry.Units_ConvertDoubleToString( 0.08333333333333333,
                                                               m_FormatOptions.DisplayUnits,
                                                               m_FormatOptions.Accuracy,
                                                               m_UnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }
                // PARAMETER: STREET GUTTER WIDTH
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetGutterWidthParameter,
                                          true ) == 0 )
                {
                    // Gutter width default of 2.0, formatted with the length options.
                    RevitGeometry.Units_ConvertDoubleToString( 2.0,
                                                               m_FormatOptions.DisplayUnits,
                                                               m_FormatOptions.Accuracy,
                                                               m_UnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }
                // PARAMETER: STREET CURB WIDTH
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.StreetCurbWidthParameter,
                                          true ) == 0 )
                {
                    RevitGeometry.Units_ConvertDoubleToString( 0.4166666666666667,
                                                               m_FormatOptions.DisplayUnits,
                                                               m_FormatOptions.Accuracy,
                                                               m_UnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );
                }

                // PARAMETER: LINEAR INCREMENT
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.LinearIncrementParameter,
                                          true ) == 0 )
                {
                    // default
                    double dValue = 0;

                    // retrieve and convert
                    stringValue = m_strLinearIncrement;
                    // A null or empty stored increment falls back to 0 instead of being parsed.
                    if ( ( stringValue != null ) && ( stringValue != string.Empty ) )
                    {
                        dValue = ValueConversion.ToDouble( stringValue );
                    }

                    // The stored number, or 0, is formatted with the length options into
                    // stringValue.
                    RevitGeometry.Units_ConvertDoubleToString( dValue,
                                                               m_FormatOptions.DisplayUnits,
                                                               m_FormatOptions.Accuracy,
                                                               m_UnitSymbolType,
                                                               m_Units,
                                                               ref stringValue,
                                                               true );

                }
                // PARAMETER: CURVE INCREMENT
                //
                else if ( string.Compare( m_ParameterList[ index ].ParameterName,
                                          RevitParameters.CurveIncrementParameter,
                                          true ) == 0 )
                {
                    // The stored circular increment only seeds the ref string. The angle actually
                    // converted is the fixed radian constant below, formatted with the angular
                    // display units, rounding, angular symbol type and decimal symbol type.
                    stringValue = m_strCircularIncrement;

                    double dValue = 0.15707963249999998;

                    RevitGeometry.eplStrE_ConvertRadiansToAngleStr( m_AngularOptions.DisplayUnits,
                                                                    dValue,
                                                                    m_dAngularRounding,
                                                                    m_AngularSymbolType,
                                                                    m_DecimalSymbolType,
                                                                    ref stringValue );
                }

                // Only the two increment parameters get a slope prefix, on both the row key and
                // the visible name.
                if ( ( string.Compare( m_ParameterList[ index ].ParameterName,
                                       RevitParameters.LinearIncrementParameter,
                                       true ) == 0 ) ||
                     ( string.Compare( m_ParameterList[ index ].ParameterName,
                                       RevitParameters.CurveIncrementParameter,
                                       true ) == 0 ) )
                {
                    // Example: an internal name "X" becomes RevitParameters.Slope_ followed by
                    // "X", and the visible name gets the localized "Slope_" text in front.
                    stringName = RevitParameters.Slope_ + stringName;
                    stringDisplayName = EPShared.LocalRM.GetString( "Slope_" ) + stringDisplayName;
                }

                // Items.Add(key, text, imageKey) makes the internal name, possibly prefixed, the
                // row key and the display name the visible text, with an empty image key.
                currentItem = m_GlobalListView.Items.Add( stringName, stringDisplayName, string.Empty );
                // The value becomes sub-item 1, next to the name in sub-item 0, the same column
                // layout that FindIndexInListView reads from m_ParameterListView.
                currentItem.SubItems.Add( stringValue );
                // Writes the same text again into the value sub-item just added, which is the last
                // one in the row.
                currentItem.SubItems[ ( currentItem.SubItems.Count - 1 ) ].Text = stringValue;
            }
        }

		#endregion
	}
}
