// Stand-in for the host's API: a material (by name, with a colour).
namespace Autodesk.Revit.DB
{
    public class Material : Element
    {
        private Color m_Color = new Color(128, 128, 128);

        internal Material(Document document, string name) : base(document)
        {
            Name = name;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Materials);
        }

        /// <summary>
        /// A name that another material already has is accepted here; Revit's Material.Create
        /// throws an ArgumentException for it.
        /// </summary>
        public static ElementId Create(Document document, string name) => document.AddElement(new Material(document, name)).Id;

        public Color Color
        {
            get => m_Color;
            set { Color old = m_Color; Record(() => m_Color = old); m_Color = value; }
        }
    }
}
