// Stand-in for the host's API: the ribbon an add-in adds its buttons to. Each button keeps the command
// class it runs. The images are WPF types, kept out of the field types so the classes load under Mono.
using System.Collections.Generic;
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public class RibbonItemData
    {
        private object m_ToolTipImage;

        internal RibbonItemData(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }

        public ImageSource ToolTipImage
        {
            get { return (ImageSource)m_ToolTipImage; }
            set { m_ToolTipImage = value; }
        }

        internal ContextualHelp ContextualHelp { get; private set; }

        public void SetContextualHelp(ContextualHelp contextualHelp)
        {
            ContextualHelp = contextualHelp;
        }
    }

    public class ButtonData : RibbonItemData
    {
        private object m_Image;
        private object m_LargeImage;

        internal ButtonData(string name, string text) : base(name)
        {
            Text = text;
        }

        public ImageSource Image
        {
            get { return (ImageSource)m_Image; }
            set { m_Image = value; }
        }

        public ImageSource LargeImage
        {
            get { return (ImageSource)m_LargeImage; }
            set { m_LargeImage = value; }
        }
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; }

        public string ClassName { get; }
    }

    public class PulldownButtonData : ButtonData
    {
        public PulldownButtonData(string name, string text) : base(name, text)
        {
        }
    }

    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData data)
        {
            Data = data;
        }

        internal RibbonItemData Data { get; }

        public string Name => Data.Name;

        /// <summary>
        /// Only push and pulldown button data are handled, and any other item data fails the cast,
        /// whereas Revit also adds split buttons, combo boxes and text boxes.
        /// </summary>
        internal static RibbonItem Make(RibbonItemData data)
        {
            if (data is PushButtonData)
                return new PushButton((PushButtonData)data);
            return new PulldownButton((PulldownButtonData)data);
        }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data)
        {
        }

        public string AssemblyName => ((PushButtonData)Data).AssemblyName;

        public string ClassName => ((PushButtonData)Data).ClassName;
    }

    public class PulldownButton : RibbonItem
    {
        internal PulldownButton(PulldownButtonData data) : base(data)
        {
        }

        internal List<PushButton> Buttons { get; } = new List<PushButton>();

        public PushButton AddPushButton(PushButtonData buttonData)
        {
            var button = new PushButton(buttonData);
            Buttons.Add(button);
            return button;
        }
    }

    public class RibbonPanel
    {
        // Made by the host only (an add-in's RibbonService builds one around its own panel by reflection).
        internal RibbonPanel(Autodesk.Windows.RibbonPanel panel, string tabName)
        {
            Panel = panel;
            TabName = tabName;
        }

        internal Autodesk.Windows.RibbonPanel Panel { get; }

        internal string TabName { get; }

        internal List<RibbonItem> Items { get; } = new List<RibbonItem>();

        public string Name => Panel.Source.Name;

        /// <summary>
        /// No check for a name already used in the panel, which Revit rejects with an exception.
        /// </summary>
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            RibbonItem item = RibbonItem.Make(itemData);
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// The items are added one after another as plain items, with no stacked grouping kept,
        /// unlike Revit, which shows them stacked in one column.
        /// </summary>
        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2)
        {
            return new List<RibbonItem> { AddItem(item1), AddItem(item2) };
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3)
        {
            return new List<RibbonItem> { AddItem(item1), AddItem(item2), AddItem(item3) };
        }
    }
}
