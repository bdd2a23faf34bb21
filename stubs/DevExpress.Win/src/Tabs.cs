// Stand-in for the tab control and the tab pane of the third-party WinForms suite that the desktop
// panels use, built on System.Windows.Forms.TabControl.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    public class XtraTabControl : DeferredSelectionTabControl<XtraTabPage>
    {
        /// <summary>The page shown; a page chosen before it is added is shown once it is.</summary>
        public XtraTabPage SelectedTabPage
        {
            get { return Selected; }
            set { Selected = value; }
        }
    }
}

namespace DevExpress.XtraBars.Navigation
{
    public class NavigationPageBase : TabPage
    {
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    public class TabNavigationPage : NavigationPageBase { }

    public class NavigationPageCollection : RangeCollection<NavigationPageBase>
    {
        private readonly TabPane _owner;

        internal NavigationPageCollection(TabPane owner) { _owner = owner; }

        protected override void InsertItem(int index, NavigationPageBase item)
        {
            base.InsertItem(index, item);
            if (!_owner.TabPages.Contains(item))
                _owner.TabPages.Add(item);
        }
    }

    public class TabPane : DeferredSelectionTabControl<NavigationPageBase>
    {
        public TabPane() { Pages = new NavigationPageCollection(this); }

        public NavigationPageCollection Pages { get; }
        public Size RegularSize { get; set; }

        public NavigationPageBase SelectedPage
        {
            get { return Selected; }
            set { Selected = value; }
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>A tab control whose page may be chosen before it is added: it is shown once it is.</summary>
    public abstract class DeferredSelectionTabControl<TPage> : TabControl, ISupportInitialize where TPage : TabPage
    {
        private TPage _selected;

        protected TPage Selected
        {
            get { return SelectedTab as TPage ?? _selected; }
            set
            {
                _selected = value;
                if (value != null && TabPages.Contains(value))
                    SelectedTab = value;
            }
        }

        public void BeginInit() { }

        public void EndInit()
        {
            if (_selected != null && TabPages.Contains(_selected))
                SelectedTab = _selected;
        }
    }
}
