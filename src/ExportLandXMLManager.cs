/*
 * Collects an output file name, project and author details and the element kinds to export, lets
 * the user pick toposurfaces and/or alignments from the model, and writes them as one LandXML 1.2
 * document. OnExportButtonClick drives the whole flow: it checks the options, then runs
 * ValidateFileName, then opens one ExportLandXMLTypeList for each ticked kind. Each of those fills
 * a list passed by ref. WriteLandXMLFile is called only after every choice has succeeded, so a
 * cancelled or empty step leaves nothing on disk. FormatNumber and FormatPoint give every number
 * the same text regardless of the user's culture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// The LandXML export dialog: the file, the project, company, author and e-mail written into
    /// it, and whether the project's toposurfaces and/or its street alignments are exported. OK
    /// lets the user choose them (ExportLandXMLTypeList) and writes the file in the form
    /// LandXMLParser reads: the units, each surface's points and faces, each alignment's lines and
    /// curves.
    /// </summary>
    public class ExportLandXMLManager : BaseDialog
    {
        /// <summary>
        /// The model the export reads from; it is handed to each ExportLandXMLTypeList so the
        /// project's surfaces or alignments can be listed.
        /// </summary>
        private Document m_Document;

        #region Constructor

        public ExportLandXMLManager(Document _CurDocument)
        {
            m_Document = _CurDocument;

            // InitializeComponent has to run before SetupStrings, because it creates the controls
            // that SetupStrings writes into.
            InitializeComponent();
            ContextualHelpID = "HID_SDexportLandXML";
            SetupStrings();
            GetDialogPosition();
        }

        #endregion Constructor

        #region Private Methods

        private void SetupStrings()
        {
            // Replaces the designer's fixed English texts with localized resource strings.
            this.Text = EPShared.LocalRM.GetString("ExportLandXMLString");
            m_FileNameLabel.Text = EPShared.LocalRM.GetString("AMP_FileNameExportXMLDialog");
            m_ProjectNameLabel.Text = EPShared.LocalRM.GetString("AMP_ProjectNameExportXMLDialog");
            m_CompanyLabel.Text = EPShared.LocalRM.GetString("AMP_CompanyExportXMLDialog");
            m_CreatedByLabel.Text = EPShared.LocalRM.GetString("Created_AMP_ByExportXMLDialog");
            m_EmailLabel.Text = EPShared.LocalRM.GetString("CreatedBy_AMP_EmailExportXMLDialog");
            m_ExportGroupBox.Text = EPShared.LocalRM.GetString("ExportOptionsDialog");
            m_ToposurfacesCheckBox.Text = EPShared.LocalRM.GetString("Export_AMP_TopoSurfacesExportXMLDialog");
            m_AlignmentsCheckBox.Text = EPShared.LocalRM.GetString("Export_AMP_AligmentsExportXMLDialog");
            m_ExportButton.Text = EPShared.LocalRM.GetString("AMP_ExportDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

            // Toposurfaces are ticked and alignments are not, so an untouched dialog exports
            // surfaces only.
            m_ToposurfacesCheckBox.Checked = true;
            m_AlignmentsCheckBox.Checked = false;
        }

        /// <summary>
        /// The file must be named; ".xml" is added when it has no extension, and an existing file
        /// is only replaced when the user agrees.
        /// </summary>
        private bool ValidateFileName()
        {
            // The trimmed text goes back into the box only when an extension is added;
            // OnExportButtonClick trims again before writing.
            string strFileName = m_FileNameTextBox.Text.Trim();
            if (strFileName == string.Empty)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidXMLFileName"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }
            // A name with no extension gets one: "site" becomes "site.xml", and the box is updated
            // so the write uses the name these checks saw.
            if (Path.GetExtension(strFileName) == string.Empty)
            {
                strFileName = strFileName + ".xml";
                m_FileNameTextBox.Text = strFileName;
            }
            // The comparison ignores case, so "site.XML" passes and "site.txt" is rejected.
            if (string.Compare(Path.GetExtension(strFileName), ".xml", true) != 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoXMLExtension"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }
            // This is the only overwrite question; answering No keeps the dialog open with nothing
            // written.
            if (File.Exists(strFileName) &&
                RevitMessageBox.Show(EPShared.LocalRM.GetString("FileOverwriteMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the file. Lengths are the model's decimal feet, angles radians; points are
        /// written northing first.
        /// </summary>
        private void WriteLandXMLFile(string _strFileName, List<TopographySurfaceContainer> _SurfaceList, List<LandXMLAlignment> _AlignmentList)
        {
            // Every element below is written in this namespace, so the whole document sits in one
            // default namespace without a prefix.
            const string strNamespace = "http://www.landxml.org/schema/LandXML-1.2";
            XmlWriterSettings oSettings = new XmlWriterSettings();
            oSettings.Indent = true;
            // UTF-8 without a byte order mark; Indent puts each element on its own line.
            oSettings.Encoding = new UTF8Encoding(false);

            // Create opens the file and replaces any existing one; the using block flushes and
            // closes it once the root is finished.
            using (XmlWriter oWriter = XmlWriter.Create(_strFileName, oSettings))
            {
                oWriter.WriteStartDocument();
                oWriter.WriteStartElement("LandXML", strNamespace);
                oWriter.WriteAttributeString("version", "1.2");
                // Date and time come from the local clock and are formatted with the invariant
                // culture, so their digits and separators do not follow regional settings.
                oWriter.WriteAttributeString("date", DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                oWriter.WriteAttributeString("time", DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture));

                // Coordinates, radii and deltas below are written without conversion, so these
                // units must match the values as they come from the model.
                oWriter.WriteStartElement("Units", strNamespace);
                oWriter.WriteStartElement("Imperial", strNamespace);
                oWriter.WriteAttributeString("areaUnit", "squareFoot");
                oWriter.WriteAttributeString("linearUnit", "foot");
                oWriter.WriteAttributeString("volumeUnit", "cubicFeet");
                oWriter.WriteAttributeString("angularUnit", "radians");
                oWriter.WriteAttributeString("directionUnit", "radians");
                oWriter.WriteEndElement();
                oWriter.WriteEndElement();

                oWriter.WriteStartElement("Project", strNamespace);
                oWriter.WriteAttributeString("name", m_ProjectNameTextBox.Text);
                oWriter.WriteEndElement();

                oWriter.WriteStartElement("Application", strNamespace);
                oWriter.WriteAttributeString("name", "SITES");
                oWriter.WriteStartElement("Author", strNamespace);
                oWriter.WriteAttributeString("company", m_CompanyTextBox.Text);
                oWriter.WriteAttributeString("createdBy", m_CreatedByTextBox.Text);
                oWriter.WriteAttributeString("createdByEmail", m_EmailTextBox.Text);
                oWriter.WriteEndElement();
                oWriter.WriteEndElement();

                // The Surfaces element is written only when at least one surface was chosen, so an
                // alignments-only export has none; Alignments below follows the same rule.
                if (_SurfaceList.Count > 0)
                {
                    oWriter.WriteStartElement("Surfaces", strNamespace);
                    // Counts only surfaces without a mark. With marks "A", empty and null, the
                    // names become "A", then the localized unnamed text followed by 1, then by 2.
                    int nUnnamedCount = 1;
                    foreach (TopographySurfaceContainer oContainer in _SurfaceList)
                    {
                        string strName = string.Empty;
                        Parameter oParameter = oContainer.TopographySurface.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                        if (oParameter != null && oParameter.AsString() != null)
                        {
                            strName = oParameter.AsString();
                        }
                        if (strName == string.Empty)
                        {
                            strName = EPShared.LocalRM.GetString("UnnamedSurfaceDialog") + " " + Convert.ToString(nUnnamedCount++);
                        }

                        oWriter.WriteStartElement("Surface", strNamespace);
                        oWriter.WriteAttributeString("name", strName);
                        oWriter.WriteStartElement("Definition", strNamespace);
                        oWriter.WriteAttributeString("surfType", "TIN");
                        // elevMax and elevMin are left out for a surface with no points, while its
                        // Pnts and Faces elements are still written, empty.
                        if (oContainer.TopoPoints.Count > 0)
                        {
                            oWriter.WriteAttributeString("elevMax", FormatNumber(oContainer.MaxRightPoint.z));
                            oWriter.WriteAttributeString("elevMin", FormatNumber(oContainer.MinLeftPoint.z));
                        }

                        oWriter.WriteStartElement("Pnts", strNamespace);
                        foreach (TopoPoint oPoint in oContainer.TopoPoints)
                        {
                            oWriter.WriteStartElement("P", strNamespace);
                            // Each point's Number becomes its id, and the F elements below refer
                            // to points by these same numbers.
                            oWriter.WriteAttributeString("id", Convert.ToString(oPoint.Number));
                            oWriter.WriteString(FormatPoint(oPoint, true));
                            oWriter.WriteEndElement();
                        }
                        oWriter.WriteEndElement();

                        oWriter.WriteStartElement("Faces", strNamespace);
                        foreach (Eps_Triangle oTriangle in oContainer.Triangles)
                        {
                            // A face is the three vertex numbers in the triangle's order,
                            // separated by single spaces, for example "12 13 17".
                            oWriter.WriteElementString("F", strNamespace, Convert.ToString(oTriangle.Verticies[0].Number) + " " +
                                Convert.ToString(oTriangle.Verticies[1].Number) + " " + Convert.ToString(oTriangle.Verticies[2].Number));
                        }
                        oWriter.WriteEndElement();

                        oWriter.WriteEndElement();
                        oWriter.WriteEndElement();
                    }
                    oWriter.WriteEndElement();
                }

                if (_AlignmentList.Count > 0)
                {
                    oWriter.WriteStartElement("Alignments", strNamespace);
                    foreach (LandXMLAlignment oAlignment in _AlignmentList)
                    {
                        oWriter.WriteStartElement("Alignment", strNamespace);
                        oWriter.WriteAttributeString("name", oAlignment.Name);
                        oWriter.WriteAttributeString("length", FormatNumber(ValueConversion.ToDouble(oAlignment.Length == string.Empty ? "0" : oAlignment.Length)));
                        oWriter.WriteAttributeString("staStart", oAlignment.StartStation == string.Empty ? "0" : oAlignment.StartStation);
                        // Alignment points, like this Start, are written without elevation.
                        oWriter.WriteElementString("Start", strNamespace, FormatPoint(oAlignment.StartPoint, false));

                        oWriter.WriteStartElement("CoordGeom", strNamespace);
                        // All lines are written before all curves, so in CoordGeom every Line
                        // comes before every Curve, whatever their order along the alignment.
                        foreach (Eps_Line oLine in oAlignment.Lines)
                        {
                            oWriter.WriteStartElement("Line", strNamespace);
                            oWriter.WriteElementString("Start", strNamespace, FormatPoint(oLine.StartPnt, false));
                            oWriter.WriteElementString("End", strNamespace, FormatPoint(oLine.EndPnt, false));
                            oWriter.WriteEndElement();
                        }
                        foreach (Eps_Arc oArc in oAlignment.Curves)
                        {
                            oWriter.WriteStartElement("Curve", strNamespace);
                            // A Direction of -1 is written as clockwise; any other value,
                            // including 0, is written as counter-clockwise.
                            oWriter.WriteAttributeString("rot", oArc.Direction == -1 ? "cw" : "ccw");
                            oWriter.WriteAttributeString("radius", FormatNumber(oArc.Radius));
                            // The delta is written without its sign because rot carries the
                            // turning direction: a delta of -0.5 is written as "0.5".
                            oWriter.WriteAttributeString("delta", FormatNumber(Math.Abs(oArc.Delta)));
                            oWriter.WriteElementString("Start", strNamespace, FormatPoint(oArc.StartPnt, false));
                            // The arc's RadiusPnt is the point written as its Center.
                            oWriter.WriteElementString("Center", strNamespace, FormatPoint(oArc.RadiusPnt, false));
                            oWriter.WriteElementString("End", strNamespace, FormatPoint(oArc.EndPnt, false));
                            oWriter.WriteEndElement();
                        }
                        oWriter.WriteEndElement();

                        oWriter.WriteEndElement();
                    }
                    oWriter.WriteEndElement();
                }

                // Closes the LandXML root; WriteEndDocument then closes anything still open.
                oWriter.WriteEndElement();
                oWriter.WriteEndDocument();
            }
        }

        private static string FormatNumber(double _dValue)
        {
            // Up to ten decimals, trailing zeros dropped and always a dot as separator: 12.5 gives
            // "12.5", 3.0 gives "3", and 1.23456789012345 gives "1.2345678901".
            return _dValue.ToString("0.##########", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "northing easting [elevation]", one space between them, as the parser splits them.
        /// </summary>
        private static string FormatPoint(Eps_Point _Point, bool _bWithElevation)
        {
            // With x 100, y 200 and z 5 the text is "200 100 5" with elevation and "200 100"
            // without.
            string strPoint = FormatNumber(_Point.y) + " " + FormatNumber(_Point.x);
            if (_bWithElevation)
            {
                strPoint = strPoint + " " + FormatNumber(_Point.z);
            }
            return strPoint;
        }

        #endregion Private Methods

        #region Event Handlers

        private void OnBrowseButtonClick(object sender, EventArgs e)
        {
            // Only fills the text box; validation and the overwrite question wait for
            // OnExportButtonClick.
            using (SaveFileDialog oFileDialog = new SaveFileDialog())
            {
                oFileDialog.Filter = "LandXML (*.xml)|*.xml";
                // Turned off so the user is not asked twice about the same file; ValidateFileName
                // asks instead.
                oFileDialog.OverwritePrompt = false;
                if (oFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_FileNameTextBox.Text = oFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// The dialog stays open while the file or the options are not valid, or nothing is chosen
        /// to export.
        /// </summary>
        private void OnExportButtonClick(object sender, EventArgs e)
        {
            // The options are checked before the file name, so no overwrite question is asked for
            // an export that cannot run.
            if (!m_ToposurfacesCheckBox.Checked && !m_AlignmentsCheckBox.Checked)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoExportOptionsSelectedString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return;
            }
            if (!ValidateFileName())
            {
                return;
            }

            List<TopographySurfaceContainer> oSurfaceList = new List<TopographySurfaceContainer>();
            List<LandXMLAlignment> oAlignmentList = new List<LandXMLAlignment>();

            // Each ExportLandXMLTypeList fills the list it gets by ref, and that list is what gets
            // written. An ElementCount of 0 means the project has none of that kind. A cancelled
            // choice or an empty selection ends the whole export with nothing written, even when
            // the other kind was already chosen.
            if (m_ToposurfacesCheckBox.Checked)
            {
                using (ExportLandXMLTypeList oTypeList = new ExportLandXMLTypeList(LandXMLElementType.Surface, m_Document, ref oSurfaceList))
                {
                    if (oTypeList.ElementCount == 0)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NoSurfacesInProjectString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                    if (oTypeList.ShowDialog() != DialogResult.OK || oSurfaceList.Count == 0)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NoSurfacesToExportString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            if (m_AlignmentsCheckBox.Checked)
            {
                using (ExportLandXMLTypeList oTypeList = new ExportLandXMLTypeList(LandXMLElementType.Allignment, m_Document, ref oAlignmentList))
                {
                    if (oTypeList.ElementCount == 0)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NoAlignmentInProjectString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                    if (oTypeList.ShowDialog() != DialogResult.OK || oAlignmentList.Count == 0)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NoAlignmentToExportString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            // Reached only when every ticked kind has a non-empty list, so at least one list has
            // items.
            WriteLandXMLFile(m_FileNameTextBox.Text.Trim(), oSurfaceList, oAlignmentList);

            // Two filled lists give the combined message, and one filled list picks the surface or
            // the alignment message; two empty lists cannot reach this point.
            string strComplete = "ExportLandXMLComponentsCompleteString";
            if (oAlignmentList.Count == 0)
            {
                strComplete = "ExportSurfaceLandXMLCompleteString";
            }
            else if (oSurfaceList.Count == 0)
            {
                strComplete = "ExportAlignmentLandXMLCompleteString";
            }
            RevitMessageBox.Show(EPShared.LocalRM.GetString(strComplete), EPShared.LocalRM.GetString("ExportLandXMLString"), MessageBoxIcon.Information);

            // DialogResult is set before Close so the caller sees OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Runs on every close, whether by button, Escape or the title bar, so SetDialogPosition is
        /// called however the dialog ends.
        /// </summary>
        private void OnExportLandXMLManagerClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        #endregion Event Handlers

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true and a container
            // exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout, whose fixed texts SetupStrings overwrites. Export and Cancel are the
        /// form's Accept and Cancel buttons, so Enter starts the export checks and Escape cancels.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_FileNameLabel = new System.Windows.Forms.Label();
            this.m_FileNameTextBox = new System.Windows.Forms.TextBox();
            this.m_BrowseButton = new System.Windows.Forms.Button();
            this.m_ProjectNameLabel = new System.Windows.Forms.Label();
            this.m_ProjectNameTextBox = new System.Windows.Forms.TextBox();
            this.m_CompanyLabel = new System.Windows.Forms.Label();
            this.m_CompanyTextBox = new System.Windows.Forms.TextBox();
            this.m_CreatedByLabel = new System.Windows.Forms.Label();
            this.m_CreatedByTextBox = new System.Windows.Forms.TextBox();
            this.m_EmailLabel = new System.Windows.Forms.Label();
            this.m_EmailTextBox = new System.Windows.Forms.TextBox();
            this.m_ExportGroupBox = new System.Windows.Forms.GroupBox();
            this.m_ToposurfacesCheckBox = new System.Windows.Forms.CheckBox();
            this.m_AlignmentsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ExportButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_ExportGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_FileNameLabel
            // 
            this.m_FileNameLabel.AutoSize = true;
            this.m_FileNameLabel.Location = new System.Drawing.Point(12, 15);
            this.m_FileNameLabel.Name = "m_FileNameLabel";
            this.m_FileNameLabel.Size = new System.Drawing.Size(55, 13);
            this.m_FileNameLabel.TabIndex = 0;
            this.m_FileNameLabel.Text = "File name:";
            // 
            // m_FileNameTextBox
            // 
            this.m_FileNameTextBox.Location = new System.Drawing.Point(100, 12);
            this.m_FileNameTextBox.Name = "m_FileNameTextBox";
            this.m_FileNameTextBox.Size = new System.Drawing.Size(218, 20);
            this.m_FileNameTextBox.TabIndex = 1;
            // 
            // m_BrowseButton
            // 
            this.m_BrowseButton.Location = new System.Drawing.Point(324, 10);
            this.m_BrowseButton.Name = "m_BrowseButton";
            this.m_BrowseButton.Size = new System.Drawing.Size(28, 23);
            this.m_BrowseButton.TabIndex = 2;
            this.m_BrowseButton.Text = "...";
            this.m_BrowseButton.UseVisualStyleBackColor = true;
            this.m_BrowseButton.Click += new System.EventHandler(this.OnBrowseButtonClick);
            // 
            // m_ProjectNameLabel
            // 
            this.m_ProjectNameLabel.AutoSize = true;
            this.m_ProjectNameLabel.Location = new System.Drawing.Point(12, 43);
            this.m_ProjectNameLabel.Name = "m_ProjectNameLabel";
            this.m_ProjectNameLabel.Size = new System.Drawing.Size(72, 13);
            this.m_ProjectNameLabel.TabIndex = 3;
            this.m_ProjectNameLabel.Text = "Project name:";
            // 
            // m_ProjectNameTextBox
            // 
            this.m_ProjectNameTextBox.Location = new System.Drawing.Point(100, 40);
            this.m_ProjectNameTextBox.Name = "m_ProjectNameTextBox";
            this.m_ProjectNameTextBox.Size = new System.Drawing.Size(252, 20);
            this.m_ProjectNameTextBox.TabIndex = 4;
            // 
            // m_CompanyLabel
            // 
            this.m_CompanyLabel.AutoSize = true;
            this.m_CompanyLabel.Location = new System.Drawing.Point(12, 69);
            this.m_CompanyLabel.Name = "m_CompanyLabel";
            this.m_CompanyLabel.Size = new System.Drawing.Size(54, 13);
            this.m_CompanyLabel.TabIndex = 5;
            this.m_CompanyLabel.Text = "Company:";
            // 
            // m_CompanyTextBox
            // 
            this.m_CompanyTextBox.Location = new System.Drawing.Point(100, 66);
            this.m_CompanyTextBox.Name = "m_CompanyTextBox";
            this.m_CompanyTextBox.Size = new System.Drawing.Size(252, 20);
            this.m_CompanyTextBox.TabIndex = 6;
            // 
            // m_CreatedByLabel
            // 
            this.m_CreatedByLabel.AutoSize = true;
            this.m_CreatedByLabel.Location = new System.Drawing.Point(12, 95);
            this.m_CreatedByLabel.Name = "m_CreatedByLabel";
            this.m_CreatedByLabel.Size = new System.Drawing.Size(61, 13);
            this.m_CreatedByLabel.TabIndex = 7;
            this.m_CreatedByLabel.Text = "Created by:";
            // 
            // m_CreatedByTextBox
            // 
            this.m_CreatedByTextBox.Location = new System.Drawing.Point(100, 92);
            this.m_CreatedByTextBox.Name = "m_CreatedByTextBox";
            this.m_CreatedByTextBox.Size = new System.Drawing.Size(252, 20);
            this.m_CreatedByTextBox.TabIndex = 8;
            // 
            // m_EmailLabel
            // 
            this.m_EmailLabel.AutoSize = true;
            this.m_EmailLabel.Location = new System.Drawing.Point(12, 121);
            this.m_EmailLabel.Name = "m_EmailLabel";
            this.m_EmailLabel.Size = new System.Drawing.Size(35, 13);
            this.m_EmailLabel.TabIndex = 9;
            this.m_EmailLabel.Text = "E-mail:";
            // 
            // m_EmailTextBox
            // 
            this.m_EmailTextBox.Location = new System.Drawing.Point(100, 118);
            this.m_EmailTextBox.Name = "m_EmailTextBox";
            this.m_EmailTextBox.Size = new System.Drawing.Size(252, 20);
            this.m_EmailTextBox.TabIndex = 10;
            // 
            // m_ExportGroupBox
            // 
            this.m_ExportGroupBox.Controls.Add(this.m_ToposurfacesCheckBox);
            this.m_ExportGroupBox.Controls.Add(this.m_AlignmentsCheckBox);
            this.m_ExportGroupBox.Location = new System.Drawing.Point(12, 146);
            this.m_ExportGroupBox.Name = "m_ExportGroupBox";
            this.m_ExportGroupBox.Size = new System.Drawing.Size(340, 68);
            this.m_ExportGroupBox.TabIndex = 11;
            this.m_ExportGroupBox.TabStop = false;
            this.m_ExportGroupBox.Text = "Export";
            // 
            // m_ToposurfacesCheckBox
            // 
            this.m_ToposurfacesCheckBox.AutoSize = true;
            this.m_ToposurfacesCheckBox.Location = new System.Drawing.Point(12, 19);
            this.m_ToposurfacesCheckBox.Name = "m_ToposurfacesCheckBox";
            this.m_ToposurfacesCheckBox.Size = new System.Drawing.Size(200, 17);
            this.m_ToposurfacesCheckBox.TabIndex = 0;
            this.m_ToposurfacesCheckBox.Text = "Toposurfaces";
            this.m_ToposurfacesCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_AlignmentsCheckBox
            // 
            this.m_AlignmentsCheckBox.AutoSize = true;
            this.m_AlignmentsCheckBox.Location = new System.Drawing.Point(12, 42);
            this.m_AlignmentsCheckBox.Name = "m_AlignmentsCheckBox";
            this.m_AlignmentsCheckBox.Size = new System.Drawing.Size(200, 17);
            this.m_AlignmentsCheckBox.TabIndex = 1;
            this.m_AlignmentsCheckBox.Text = "Alignments";
            this.m_AlignmentsCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_ExportButton
            // 
            this.m_ExportButton.Location = new System.Drawing.Point(196, 224);
            this.m_ExportButton.Name = "m_ExportButton";
            this.m_ExportButton.Size = new System.Drawing.Size(75, 23);
            this.m_ExportButton.TabIndex = 12;
            this.m_ExportButton.Text = "Export";
            this.m_ExportButton.UseVisualStyleBackColor = true;
            this.m_ExportButton.Click += new System.EventHandler(this.OnExportButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(277, 224);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 13;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // ExportLandXMLManager
            // 
            this.AcceptButton = this.m_ExportButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(364, 259);
            this.Controls.Add(this.m_FileNameLabel);
            this.Controls.Add(this.m_FileNameTextBox);
            this.Controls.Add(this.m_BrowseButton);
            this.Controls.Add(this.m_ProjectNameLabel);
            this.Controls.Add(this.m_ProjectNameTextBox);
            this.Controls.Add(this.m_CompanyLabel);
            this.Controls.Add(this.m_CompanyTextBox);
            this.Controls.Add(this.m_CreatedByLabel);
            this.Controls.Add(this.m_CreatedByTextBox);
            this.Controls.Add(this.m_EmailLabel);
            this.Controls.Add(this.m_EmailTextBox);
            this.Controls.Add(this.m_ExportGroupBox);
            this.Controls.Add(this.m_ExportButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportLandXMLManager";
            this.ShowInTaskbar = false;
            this.Text = "Export LandXML";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnExportLandXMLManagerClosing);
            this.m_ExportGroupBox.ResumeLayout(false);
            this.m_ExportGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Stays null in this form, so Dispose skips it.
        /// </summary>
        private IContainer components = null;
        private System.Windows.Forms.Label m_FileNameLabel;
        private System.Windows.Forms.TextBox m_FileNameTextBox;
        private System.Windows.Forms.Button m_BrowseButton;
        private System.Windows.Forms.Label m_ProjectNameLabel;
        private System.Windows.Forms.TextBox m_ProjectNameTextBox;
        private System.Windows.Forms.Label m_CompanyLabel;
        private System.Windows.Forms.TextBox m_CompanyTextBox;
        private System.Windows.Forms.Label m_CreatedByLabel;
        private System.Windows.Forms.TextBox m_CreatedByTextBox;
        private System.Windows.Forms.Label m_EmailLabel;
        private System.Windows.Forms.TextBox m_EmailTextBox;
        private System.Windows.Forms.GroupBox m_ExportGroupBox;
        private System.Windows.Forms.CheckBox m_ToposurfacesCheckBox;
        private System.Windows.Forms.CheckBox m_AlignmentsCheckBox;
        private System.Windows.Forms.Button m_ExportButton;
        private System.Windows.Forms.Button m_CancelButton;
    }
}
