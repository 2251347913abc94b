// Stand-in for the host's API: categories and subcategories, their graphics styles and line graphics.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Categories builds each built-in category lazily on first lookup, caches it by enum value and
    /// gives it an id from that value and a name made from the enum name, while NewSubcategory puts
    /// a new category with a fresh document id into its parent's sorted name map. Setting a line
    /// colour or weight, or adding a subcategory, first passes Document.Record a closure that puts
    /// back the old state. Find builds a defined built-in category on request, but looks for
    /// subcategories only under built-in categories already built. A graphics style is added to the
    /// document once per style type, on its first request.
    /// </summary>
    public class Category
    {
        private readonly Document m_Document;
        private readonly Dictionary<GraphicsStyleType, GraphicsStyle> m_Styles = new Dictionary<GraphicsStyleType, GraphicsStyle>();
        private Color m_LineColor = new Color(0, 0, 0);
        private readonly Dictionary<GraphicsStyleType, int> m_LineWeights = new Dictionary<GraphicsStyleType, int>();

        internal Category(Document document, ElementId id, string name, Category parent)
        {
            m_Document = document;
            Id = id;
            Name = name;
            Parent = parent;
            SubCategories = new CategoryNameMap();
        }

        public ElementId Id { get; }
        public string Name { get; }
        public Category Parent { get; }
        public CategoryNameMap SubCategories { get; }

        public Color LineColor
        {
            get => m_LineColor;
            set { Color old = m_LineColor; m_Document.Record(() => m_LineColor = old); m_LineColor = value; }
        }

        public int? GetLineWeight(GraphicsStyleType graphicsStyleType)
        {
            int w;
            return m_LineWeights.TryGetValue(graphicsStyleType, out w) ? w : 1;
        }

        public void SetLineWeight(int lineWeight, GraphicsStyleType graphicsStyleType)
        {
            bool had = m_LineWeights.TryGetValue(graphicsStyleType, out int old);
            m_Document.Record(() => { if (had) m_LineWeights[graphicsStyleType] = old; else m_LineWeights.Remove(graphicsStyleType); });
            m_LineWeights[graphicsStyleType] = lineWeight;
        }

        /// <summary>The graphics style (line style) elements draw this category with.</summary>
        public GraphicsStyle GetGraphicsStyle(GraphicsStyleType graphicsStyleType)
        {
            GraphicsStyle style;
            if (!m_Styles.TryGetValue(graphicsStyleType, out style))
                m_Styles[graphicsStyleType] = style = m_Document.AddElement(new GraphicsStyle(m_Document, this, graphicsStyleType), false);
            return style;
        }

        /// <summary>Whether the category is shown in a view.</summary>
        public bool get_Visible(View view) => !view.m_HiddenCategories.Contains(Id.IntegerValue);

        public void set_Visible(View view, bool visible) => view.SetCategoryHidden(Id, !visible);

        /// <summary>The host's name of a built-in category: its enum name without "OST_", words split.</summary>
        internal static string NameOf(BuiltInCategory category) =>
            Regex.Replace(category.ToString().Replace("OST_", ""), "(?<=[a-z])(?=[A-Z])", " ");
    }

    /// <summary>Subcategories by name.</summary>
    public class CategoryNameMap : IEnumerable
    {
        internal readonly SortedDictionary<string, Category> m_Map = new SortedDictionary<string, Category>();

        public int Size => m_Map.Count;
        public bool IsEmpty => m_Map.Count == 0;
        public bool Contains(string name) => m_Map.ContainsKey(name);
        public Category get_Item(string name) => m_Map.TryGetValue(name, out Category c) ? c : null;

        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public Category this[string name] => get_Item(name);
        public IEnumerator GetEnumerator() => m_Map.Values.ToList().GetEnumerator();
    }

    /// <summary>All the categories of a document (Document.Settings.Categories).</summary>
    public class Categories : IEnumerable
    {
        private readonly Document m_Document;
        private readonly Dictionary<BuiltInCategory, Category> m_BuiltIn = new Dictionary<BuiltInCategory, Category>();

        internal Categories(Document document) { m_Document = document; }

        public int Size => System.Enum.GetValues(typeof(BuiltInCategory)).Length - 1;

        public Category get_Item(BuiltInCategory categoryId)
        {
            if (categoryId == BuiltInCategory.INVALID) return null;
            Category c;
            if (!m_BuiltIn.TryGetValue(categoryId, out c))
                m_BuiltIn[categoryId] = c = new Category(m_Document, new ElementId(categoryId), Category.NameOf(categoryId), null);
            return c;
        }

        public Category get_Item(string name) => All().FirstOrDefault(c => c.Name == name);

        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public Category this[BuiltInCategory categoryId] => get_Item(categoryId);

        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public Category this[string name] => get_Item(name);

        public bool Contains(string name) => get_Item(name) != null;

        /// <summary>The category (or subcategory) with an id.</summary>
        internal Category Find(ElementId id)
        {
            if (id.IntegerValue < -1 && System.Enum.IsDefined(typeof(BuiltInCategory), id.IntegerValue))
                return get_Item((BuiltInCategory)id.IntegerValue);
            return m_BuiltIn.Values.SelectMany(c => c.SubCategories.m_Map.Values).FirstOrDefault(c => c.Id == id);
        }

        public Category NewSubcategory(Category parentCategory, string name)
        {
            if (parentCategory.SubCategories.Contains(name))
                throw new Exceptions.ArgumentException("The name is already in use for a subcategory of the category.");
            var sub = new Category(m_Document, m_Document.NewId(), name, parentCategory);
            m_Document.Record(() => parentCategory.SubCategories.m_Map.Remove(name));
            parentCategory.SubCategories.m_Map[name] = sub;
            return sub;
        }

        private IEnumerable<Category> All() =>
            System.Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>()
                  .Where(b => b != BuiltInCategory.INVALID).Select(get_Item);

        public IEnumerator GetEnumerator() => All().ToList().GetEnumerator();
    }

    /// <summary>The document's settings: its categories.</summary>
    public class Settings
    {
        internal Settings(Document document) { Categories = new Categories(document); }

        public Categories Categories { get; }
    }

    public enum GraphicsStyleType
    {
        Projection,
        Cut,
    }

    /// <summary>The style lines of a category (or subcategory) are drawn with; a curve's LineStyle.</summary>
    public class GraphicsStyle : Element
    {
        internal GraphicsStyle(Document document, Category category, GraphicsStyleType type) : base(document)
        {
            GraphicsStyleCategory = category;
            GraphicsStyleType = type;
            Name = category.Name;
        }

        internal Category GraphicsStyleCategory { get; }
        public GraphicsStyleType GraphicsStyleType { get; }
    }

    /// <summary>An RGB colour.</summary>
    public class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        internal bool IsValid => true;
    }
}
