using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using SITES.Utilities;

using static DraviLix.EPShared;

namespace DraviLix
{
    /// <summary>
    /// Gathers the planting types placed in the document with their service life and maximum
    /// size, runs the growth simulation dialog and grows the chosen plants to the dialog's age.
    /// </summary>
    public class GrowthSimulation
    {
        private TransactionContainer m_TransactionContainer;
        private Document m_Document;
        private List<FamilySymbolContainer> m_ExistingPlantSymbolList = new List<FamilySymbolContainer>();
        private GrowthSimulationForm m_DisplayForm;

        #region Constructors

        public GrowthSimulation(Document _CurDocument)
        {
            m_Document = _CurDocument;
            m_TransactionContainer = new TransactionContainer(m_Document);
            PopulateExistingPlantList();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// One container per planting type that has placed instances (types with the same name
        /// count once), valued from the type's parameters.
        /// </summary>
        private void PopulateExistingPlantList()
        {
            FilteredElementCollector collector = new FilteredElementCollector(m_Document);
            IList<Element> elemList = collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).ToElements();
            foreach (Element elem in elemList)
            {
                FamilyInstance fs = elem as FamilyInstance;
                if (null == fs || null == fs.Symbol || null == fs.Symbol.Category ||
                    fs.Symbol.Category.Id.IntegerValue != (int)BuiltInCategory.OST_Planting)
                    continue;
                if (m_ExistingPlantSymbolList.Exists(c => string.Compare(c.FamilySymbol.Name, fs.Symbol.Name, true) == 0))
                    continue;

                FamilySymbolContainer container = new FamilySymbolContainer();
                container.FamilySymbol = fs.Symbol;
                // Service life is a whole number of years, the sizes lengths in internal units;
                // a missing or empty parameter leaves the container's "not available" text.
                Parameter param = fs.Symbol.LookupParameter(RevitParameters.GrowthServiceLifePlantFamilyParameter);
                int nServiceLife = 0;
                if (null != param && RevitGeometry.StrE_GetValidWholeNumber(param.StorageType == StorageType.String ? param.AsString() : param.AsValueString(), ref nServiceLife))
                    container.ServiceLife = nServiceLife.ToString();
                param = fs.Symbol.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                if (null != param && param.StorageType == StorageType.Double)
                    container.MaxHeight = ValueConversion.ToString(param.AsDouble());
                param = fs.Symbol.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                if (null != param && param.StorageType == StorageType.Double)
                    container.MaxWidth = ValueConversion.ToString(param.AsDouble());
                m_ExistingPlantSymbolList.Add(container);
            }
        }

        /// <summary>
        /// The size a plant reaches at an age: in proportion to the age over the service life,
        /// up to the maximum.
        /// </summary>
        public static double GrownSize(double _dMaximum, double _dServiceLife, double _dAge)
        {
            return _dMaximum * Math.Min(1.0, _dAge / _dServiceLife);
        }

        /// <summary>
        /// The plants chosen by the form's selection method whose type is one of the chosen types.
        /// </summary>
        private List<FamilyInstance> GetPlants(List<FamilySymbolContainer> _SymbolList)
        {
            List<FamilyInstance> plantList = new List<FamilyInstance>();
            ElementSet elementSet = null;
            IEnumerable<Element> elements = null;
            if (m_DisplayForm.AllInstancesChecked)
            {
                elements = new FilteredElementCollector(m_Document).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).ToElements();
            }
            else
            {
                PickMethod method = m_DisplayForm.WindowSelectChecked ? PickMethod.WindowSelect : PickMethod.PickObjects;
                if (!RevitUtility.GetElementsFromProject(m_Document, LocalRM.GetString("PickPlantsMessage"), ref elementSet, true, method) || null == elementSet)
                    return plantList;
                List<Element> picked = new List<Element>();
                foreach (Element elem in elementSet)
                    picked.Add(elem);
                elements = picked;
            }
            foreach (Element elem in elements)
            {
                FamilyInstance fs = elem as FamilyInstance;
                if (null != fs && null != fs.Symbol && _SymbolList.Exists(c => c.FamilySymbol.Id == fs.Symbol.Id))
                    plantList.Add(fs);
            }
            return plantList;
        }

        /// <summary>
        /// Sets each chosen plant's height and width to the size its type reaches at the form's
        /// age; a size whose maximum is not available is left as it is.
        /// </summary>
        private void Grow()
        {
            List<FamilySymbolContainer> symbolList = m_DisplayForm.FamilySymbolLocalList;
            if (symbolList.Count == 0)
                return;
            double dAge = m_DisplayForm.Age;
            List<FamilyInstance> plantList = GetPlants(symbolList);

            m_TransactionContainer.Start(LocalRM.GetString("GrowthSimulationTransaction"));
            foreach (FamilyInstance plant in plantList)
            {
                FamilySymbolContainer container = symbolList.Find(c => c.FamilySymbol.Id == plant.Symbol.Id);
                double dServiceLife = ValueConversion.ToDouble(container.ServiceLife);
                if (dServiceLife <= 0)
                    continue;
                SetSize(plant, RevitParameters.PlantHeightPlantFamilyParameter, container.MaxHeight, dServiceLife, dAge);
                SetSize(plant, RevitParameters.PlantWidthPlantFamilyParameter, container.MaxWidth, dServiceLife, dAge);
            }
            m_TransactionContainer.Commit();
        }

        private void SetSize(FamilyInstance _Plant, string _strParameter, string _strMaximum, double _dServiceLife, double _dAge)
        {
            if (string.Compare(_strMaximum, LocalRM.GetString("NotAvailableString"), true) == 0)
                return;
            Parameter param = _Plant.LookupParameter(_strParameter);
            if (null != param && !param.IsReadOnly)
                param.Set(GrownSize(ValueConversion.ToDouble(_strMaximum), _dServiceLife, _dAge));
        }

        #endregion

        public void Run()
        {
            if (m_ExistingPlantSymbolList.Count <= 0)
            {
                RevitMessageBox.Show(LocalRM.GetString("GrowthSimulationNoFamilyMessage"), LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                return;
            }
            // Only the add-in's plant families carry the growth data.
            if (!m_ExistingPlantSymbolList.Exists(c => null != c.FamilySymbol.LookupParameter(RevitParameters.GrowthServiceLifePlantFamilyParameter)))
            {
                RevitMessageBox.Show(LocalRM.GetString("GrowthSimulationNoIxneLixFamilyMessage"), LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                return;
            }

            using (GrowthSimulationForm form = m_DisplayForm = new GrowthSimulationForm(this))
            {
                if (form.ShowDialog() == DialogResult.OK)
                    Grow();
            }
        }

        #region Properties
        public Document Document
        {
            get { return m_Document; }
        }

        public List<FamilySymbolContainer> ExistingPlantSymbolList
        {
            get { return m_ExistingPlantSymbolList; }
        }

        public TransactionContainer TransactionContainer
        {
            get { return m_TransactionContainer; }
            set { m_TransactionContainer = value; }
        }
        #endregion
    }
}
