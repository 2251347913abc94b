using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace DraviLix
{
    /// <summary>
    /// Data buffer of SetBaseToposurfaceForm and the job behind it: the user chooses the surface
    /// the site components are graded from, in the list or by picking it in the model. The chosen
    /// surface gets the topo surface placement family as its base marker, and the proposed surface
    /// is made from it, so the Locate commands find both afterwards.
    /// </summary>
    public class SetBaseToposurface
    {
        private Document m_Document;
        private TransactionContainer m_TransactionContainer;
        private ElementSet m_InstanceSet;
        private List<TopographySurfaceContainer> m_SurfaceList;
        private bool m_bPickIndividualSurface;

        #region Constructor

        public SetBaseToposurface(Document _CurDocument)
        {
            m_Document = _CurDocument;
            m_TransactionContainer = new TransactionContainer(m_Document);
            m_InstanceSet = new ElementSet();
            m_SurfaceList = TopographySurfaceManagement.FindAllMainSurfaces(m_Document, false);
            m_bPickIndividualSurface = false;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Shows the form again after each pick. Returns true only when a surface was confirmed
        /// and set as the base.
        /// </summary>
        public bool Run()
        {
            DialogResult dlgResult = DialogResult.Retry;
            while (dlgResult == DialogResult.Retry)
            {
                using (SetBaseToposurfaceForm oForm = new SetBaseToposurfaceForm(this))
                {
                    dlgResult = oForm.ShowDialog();
                    if (dlgResult == DialogResult.OK)
                    {
                        return SetBaseSurface(oForm.SelectedSurfaceList[0]);
                    }
                }

                if (dlgResult == DialogResult.Retry)
                {
                    PickSurfaces();
                }
            }
            return false;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Lets the user pick a surface in the model; it is selected in the list when the form
        /// opens again. Anything that is not a toposurface is refused.
        /// </summary>
        private void PickSurfaces()
        {
            ElementSet oPickedSet = null;
            if (!RevitUtility.GetElementsFromProject(m_Document, EPShared.LocalRM.GetString("PickToposurfacePrompt"), ref oPickedSet) || oPickedSet == null)
            {
                return;
            }

            foreach (Element oElement in oPickedSet)
            {
                TopographySurface oSurface = oElement as TopographySurface;
                if (oSurface == null || oSurface.Category == null || oSurface.Category.Id.IntegerValue != (int)BuiltInCategory.OST_Topography)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectSelectedNotToposurfaceMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    continue;
                }

                if (m_InstanceSet.Contains(oSurface))
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("ToposurfaceAlreadyPickedMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                    continue;
                }

                m_InstanceSet.Insert(oSurface);
            }
        }

        /// <summary>
        /// Marks the surface as the base with the topo surface placement family, in place of the
        /// base and proposed markers already in the project, then creates the proposed surface
        /// from it. A base already set is only replaced when the user agrees.
        /// </summary>
        private bool SetBaseSurface(TopographySurfaceContainer _BaseSurface)
        {
            TopographySurfaceContainer oBaseContainer = null;
            FamilyInstance oBasePlacement = null;
            TopographySurfaceContainer oProposedContainer = null;
            FamilyInstance oProposedPlacement = null;
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(m_Document, ref oBaseContainer, ref oBasePlacement, ref oProposedContainer, ref oProposedPlacement);

            if (oBasePlacement != null)
            {
                if (RevitMessageBox.Show(EPShared.LocalRM.GetString("BaseToposurfaceAlreadySeteMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return false;
                }
            }

            FamilySymbol oPlacementSymbol = TopographySurfaceManagement.FindTopoPlacementFamilySymbol(m_Document, IxnelixID.TopoSurfacePlacement, m_TransactionContainer);
            if (oPlacementSymbol == null)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("PlacementFamilyNotLoadedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }

            m_TransactionContainer.Start(EPShared.LocalRM.GetString("SetBaseToposurfaceTransaction"));

            // The old markers and the old proposed surface go, so the proposed surface is made
            // again from the new base.
            m_TransactionContainer.BeginTransaction();
            if (oBasePlacement != null)
            {
                m_Document.Delete(oBasePlacement.Id);
            }
            if (oProposedPlacement != null)
            {
                m_Document.Delete(oProposedPlacement.Id);
            }
            if (oProposedContainer != null && oProposedContainer.TopographySurface.Id != _BaseSurface.TopographySurface.Id)
            {
                m_Document.Delete(oProposedContainer.TopographySurface.Id);
            }
            m_TransactionContainer.EndTransaction();

            FamilyInstance oNewBasePlacement = RevitUtility.NewFamilyInstance(m_Document, new XYZ(0.0, 0.0, 0.0), oPlacementSymbol,
                _BaseSurface.TopographySurface, m_Document.ActiveView.GenLevel, Autodesk.Revit.DB.Structure.StructuralType.NonStructural,
                ref m_TransactionContainer);

            m_TransactionContainer.BeginTransaction();
            Parameter oParameter = oNewBasePlacement.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
            if (oParameter != null && oParameter.IsReadOnly == false)
            {
                oParameter.Set(_BaseSurface.TopographySurface.UniqueId);
            }
            oParameter = oNewBasePlacement.LookupParameter(SITES.Utilities.RevitParameters.IsProposedSurfaceFamilyParameter);
            if (oParameter != null && oParameter.IsReadOnly == false)
            {
                oParameter.Set(Convert.ToInt32(false));
            }
            m_TransactionContainer.EndTransaction();

            // The marker is hidden in every view, as the proposed surface's is.
            ElementSet oElementSet = new ElementSet();
            oElementSet.Insert(oNewBasePlacement);
            RevitUtility.HideElementsInAllViews(m_Document, oElementSet);

            m_TransactionContainer.Commit();

            TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(m_Document, ref oBaseContainer, ref oBasePlacement, ref oProposedContainer, ref oProposedPlacement);

            return oProposedContainer != null;
        }

        #endregion Private Methods

        #region Properties

        /// <summary>
        /// False: the form sets the base surface; true: it associates one toposurface.
        /// </summary>
        public bool PickIndividualSurface
        {
            get { return m_bPickIndividualSurface; }
        }

        /// <summary>
        /// The surfaces picked in the model.
        /// </summary>
        public ElementSet InstanceSet
        {
            get { return m_InstanceSet; }
        }

        /// <summary>
        /// The main surfaces of the project the base can be chosen from.
        /// </summary>
        public List<TopographySurfaceContainer> SurfaceList
        {
            get { return m_SurfaceList; }
        }

        public Document Document
        {
            get { return m_Document; }
        }

        #endregion Properties
    }
}
