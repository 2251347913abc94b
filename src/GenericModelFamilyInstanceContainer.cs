using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// Pairs the id of a host element (the line a placement marker sits on) with the id of the
    /// generic model family instance. Only ids are held, so the pair survives the deletion of
    /// either element; GetFamilyInstance looks the instance up again.
    /// </summary>
    public class GenericModelFamilyInstanceContainer
    {
        private ElementId m_ID = null;
        private ElementId m_FamilyInstanceID = null;

        public GenericModelFamilyInstanceContainer(ElementId _ID, FamilyInstance _FamilyInstance)
        {
            m_ID = _ID;
            m_FamilyInstanceID = _FamilyInstance.Id;
        }

        public ElementId ID
        {
            get { return m_ID; }
        }

        public ElementId FamilyInstanceID
        {
            get { return m_FamilyInstanceID; }
        }

        /// <summary>
        /// Returns null when the instance has been deleted from the document.
        /// </summary>
        public FamilyInstance GetFamilyInstance(Document _Document)
        {
            return _Document.GetElement(m_FamilyInstanceID) as FamilyInstance;
        }
    }
}
