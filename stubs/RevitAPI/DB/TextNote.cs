// Stand-in for the host's API: text notes in a view, and their types.
namespace Autodesk.Revit.DB
{
    public enum HorizontalTextAlignment
    {
        Left,
        Center,
        Right,
    }

    /// <summary>How a new text note is made: its type and alignment.</summary>
    public class TextNoteOptions
    {
        public TextNoteOptions() { }
        public TextNoteOptions(ElementId typeId) { TypeId = typeId; }

        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public HorizontalTextAlignment HorizontalAlignment { get; set; } = HorizontalTextAlignment.Left;
        public double Rotation { get; set; }
    }

    public class TextNoteType : ElementType
    {
        internal TextNoteType(Document document, string name) : base(document, name)
        {
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_TextNotes);
        }
    }

    public class TextNote : Element
    {
        private string m_Text;
        private ElementId m_TypeId;

        private TextNote(Document document, View view, XYZ position, double width, string text, TextNoteOptions options) : base(document)
        {
            OwnerViewId = view.Id;
            m_Text = text;
            Width = width;
            m_TypeId = options.TypeId;
            HorizontalAlignment = options.HorizontalAlignment;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_TextNotes);
            SetLocation(new LocationPoint(position, options.Rotation));
        }

        /// <summary>
        /// Any width is accepted here, while Revit's TextNote.Create throws an ArgumentException
        /// when the width lies outside the range the note type allows.
        /// </summary>
        public static TextNote Create(Document document, ElementId viewId, XYZ position, double width, string text, TextNoteOptions options)
        {
            var view = document.GetElement(viewId) as View;
            if (view == null)
                throw new Exceptions.ArgumentException("The id is not the id of a view.");
            if (!(document.GetElement(options.TypeId) is TextNoteType))
                throw new Exceptions.ArgumentException("The options' type is not a text note type.");
            return document.AddElement(new TextNote(document, view, position, width, text, options));
        }

        internal ElementId OwnerViewId { get; }
        /// <summary>
        /// Read-only in this stub, while Revit's TextNote lets the width be set.
        /// </summary>
        public double Width { get; }
        public HorizontalTextAlignment HorizontalAlignment { get; }

        public string Text
        {
            get => m_Text;
            set { string old = m_Text; Record(() => m_Text = old); m_Text = value; }
        }

        public XYZ Coord => ((LocationPoint)Location).Point;

        public TextNoteType TextNoteType
        {
            get => Document.GetElement(m_TypeId) as TextNoteType;
            set { ElementId old = m_TypeId; Record(() => m_TypeId = old); m_TypeId = value.Id; }
        }

        internal override ElementId GetTypeId() => m_TypeId;
    }
}
