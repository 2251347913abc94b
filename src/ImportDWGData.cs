using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Document = Autodesk.Revit.DB.Document;

namespace DraviLix
{
	/// <summary>
	/// Imports a DWG file into the family document ImportData made from the planting template and
	/// saves it as a new family. The lists are what the creator dialog offers; each Enum list is
	/// parallel to its text list.
	/// </summary>
	public class ImportDWGData : ImportData
	{
		#region Data

		private List<string> m_DimensionTypes;
		private List<string> m_VisibleLayersOnlyList;
		private bool[] m_EnumVisibleLayersOnlyList;
		private List<string> m_Units;
		private ImportUnit[] m_EnumUnits;
		private List<string> m_ColorModes;
		private List<ImportColorMode> m_EnumColorModes;
		private List<string> m_Placements;
		private List<ImportPlacement> m_EnumPlacements;

		private ImportColorMode m_ImportColorMode = ImportColorMode.Inverted;
		private ImportPlacement m_ImportPlacement = ImportPlacement.Origin;
		private View m_ImportView;
		private bool m_bImportThisViewOnly;
		private bool m_bImportVisibleLayersOnlyList;
		private double m_dImportCustomScale;
		private ImportUnit m_ImportUnit = ImportUnit.Default;

		#endregion Data

		#region Constructor

		public ImportDWGData(Document _CurDocument) : base(_CurDocument)
		{
			m_DimensionTypes = new List<string>();
			m_DimensionTypes.Add(EPShared.LocalRM.GetString("TwoDDWGSymbolDimensionType"));
			m_DimensionTypes.Add(EPShared.LocalRM.GetString("ThreeDDWGSymbolDimensionType"));

			m_VisibleLayersOnlyList = new List<string>();
			m_VisibleLayersOnlyList.Add(EPShared.LocalRM.GetString("AllString"));
			m_VisibleLayersOnlyList.Add(EPShared.LocalRM.GetString("VisibleString"));
			m_EnumVisibleLayersOnlyList = new bool[] { false, true };

			// The last entry, index 7, is the custom scale.
			m_Units = new List<string>();
			m_Units.Add(EPShared.LocalRM.GetString("AutoDetectUnit"));
			m_Units.Add(EPShared.LocalRM.GetString("FootUnit"));
			m_Units.Add(EPShared.LocalRM.GetString("InchUnit"));
			m_Units.Add(EPShared.LocalRM.GetString("MeterUnit"));
			m_Units.Add(EPShared.LocalRM.GetString("DecimeterUnit"));
			m_Units.Add(EPShared.LocalRM.GetString("CentimeterUnit"));
			m_Units.Add(EPShared.LocalRM.GetString("MillimeterUnit"));
			m_Units.Add(EPShared.LocalRM.GetString("CustomUnit"));
			m_EnumUnits = new ImportUnit[] { ImportUnit.Default, ImportUnit.Foot, ImportUnit.Inch, ImportUnit.Meter,
											 ImportUnit.Decimeter, ImportUnit.Centimeter, ImportUnit.Millimeter, ImportUnit.Custom };

			// The texts are those of the dialog's radio buttons, which the dialog matches against them.
			m_ColorModes = new List<string>();
			m_ColorModes.Add(EPShared.LocalRM.GetString("AMP_BlackAndWhiteDialog"));
			m_ColorModes.Add(EPShared.LocalRM.GetString("AMP_PreserveColorsDialog"));
			m_ColorModes.Add(EPShared.LocalRM.GetString("I_AMP_nvertColorsDialog"));
			m_EnumColorModes = new List<ImportColorMode> { ImportColorMode.BlackAndWhite, ImportColorMode.Preserved, ImportColorMode.Inverted };

			m_Placements = new List<string>();
			m_Placements.Add(EPShared.LocalRM.GetString("O_AMP_riginToOriginDialog"));
			m_Placements.Add(EPShared.LocalRM.GetString("Cen_AMP_terToCenterDialog"));
			m_EnumPlacements = new List<ImportPlacement> { ImportPlacement.Origin, ImportPlacement.Centered };
		}

		#endregion Constructor

		#region Properties

		public IEnumerable<string> DimensionTypes
		{
			get { return m_DimensionTypes; }
		}

		public IEnumerable<string> VisibleLayersOnlyList
		{
			get { return m_VisibleLayersOnlyList; }
		}

		public bool[] EnumVisibleLayersOnlyList
		{
			get { return m_EnumVisibleLayersOnlyList; }
		}

		public IEnumerable<string> Units
		{
			get { return m_Units; }
		}

		public ImportUnit[] EnumUnits
		{
			get { return m_EnumUnits; }
		}

		public List<string> ColorModes
		{
			get { return m_ColorModes; }
		}

		public List<ImportColorMode> EnumColorModes
		{
			get { return m_EnumColorModes; }
		}

		public List<string> Placements
		{
			get { return m_Placements; }
		}

		public List<ImportPlacement> EnumPlacements
		{
			get { return m_EnumPlacements; }
		}

		/// <summary>
		/// The views of the new family document the drawing can be imported into.
		/// </summary>
		public IEnumerable<View> Views
		{
			get
			{
				return new FilteredElementCollector(m_ActiveDoc).OfClass(typeof(View)).Cast<View>()
					.Where(CurView => !CurView.IsTemplate).ToList();
			}
		}

		public ImportColorMode ImportColorMode
		{
			get { return m_ImportColorMode; }
			set { m_ImportColorMode = value; }
		}

		public ImportPlacement ImportPlacement
		{
			get { return m_ImportPlacement; }
			set { m_ImportPlacement = value; }
		}

		public View ImportView
		{
			get { return m_ImportView; }
			set { m_ImportView = value; }
		}

		public bool ImportThisViewOnly
		{
			get { return m_bImportThisViewOnly; }
			set { m_bImportThisViewOnly = value; }
		}

		public bool ImportVisibleLayersOnlyList
		{
			get { return m_bImportVisibleLayersOnlyList; }
			set { m_bImportVisibleLayersOnlyList = value; }
		}

		public double ImportCustomScale
		{
			get { return m_dImportCustomScale; }
			set { m_dImportCustomScale = value; }
		}

		public ImportUnit ImportUnit
		{
			get { return m_ImportUnit; }
			set { m_ImportUnit = value; }
		}

		#endregion Properties

		/// <summary>
		/// Imports the drawing into the chosen view of the family document and saves the family as
		/// SaveAsFileName. Success clears the abort flag, so CompleteTransaction reports OK.
		/// </summary>
		public override bool Import()
		{
			base.Import();

			DWGImportOptions Options = new DWGImportOptions();
			Options.ColorMode = m_ImportColorMode;
			Options.Placement = m_ImportPlacement;
			Options.ThisViewOnly = m_bImportThisViewOnly;
			Options.VisibleLayersOnly = m_bImportVisibleLayersOnlyList;
			Options.Unit = m_ImportUnit;
			// A scale is given only for the custom unit.
			if (m_ImportUnit == ImportUnit.Custom)
			{
				Options.CustomScale = m_dImportCustomScale;
			}

			ElementId ImportedId = null;
			m_TransactionContainer.Start(EPShared.LocalRM.GetString("ImportDrawingTransaction"));
			bool bImported = m_ActiveDoc.Import(m_strImportFileFullName, Options, m_ImportView, out ImportedId);
			if (!bImported)
			{
				m_TransactionContainer.Rollback();
				return false;
			}
			m_TransactionContainer.Commit();

			SaveAsOptions SaveOptions = new SaveAsOptions();
			// ValidateFileName has already asked whether an existing file may be replaced.
			SaveOptions.OverwriteExistingFile = true;
			m_ActiveDoc.SaveAs(m_strSaveAsFileName, SaveOptions);
			m_bAbortTransaction = false;
			return true;
		}
	}
}
