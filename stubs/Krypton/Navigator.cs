// Stand-in for the Krypton navigator (not served here): a tab control whose pages are
// KryptonPage tab pages, with the members the plug-in's designer code sets.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Navigator
{
    public enum ButtonDisplayLogic
    {
        None
    }

    public enum ButtonDisplay
    {
        Hide
    }

    public class KryptonNavigator : TabControl, ISupportInitialize
    {
        private bool raised;

        public KryptonNavigator()
        {
            Pages = new KryptonPageCollection(this);
            Bar = new NavigatorBar(this);
            Button = new NavigatorButton();
        }

        public event EventHandler SelectedPageChanged;

        public KryptonPageCollection Pages { get; }

        public NavigatorBar Bar { get; }

        public NavigatorButton Button { get; }

        public KryptonPage SelectedPage
        {
            get { return SelectedTab as KryptonPage; }
            set { SelectedIndex = TabPages.IndexOf(value); }
        }

        // The tab control does not report a change made before its handle exists; the
        // navigator reports every change of page.
        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                int old = base.SelectedIndex;
                raised = false;
                base.SelectedIndex = value;
                if (!raised && base.SelectedIndex != old)
                {
                    OnSelectedIndexChanged(EventArgs.Empty);
                }
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            raised = true;
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class KryptonPageCollection
    {
        private readonly TabControl owner;

        public KryptonPageCollection(TabControl owner)
        {
            this.owner = owner;
        }

        public void AddRange(KryptonPage[] pages)
        {
            owner.TabPages.AddRange(pages);
        }
    }

    // The tab strip: its orientation places the tabs at the top or the bottom.
    public class NavigatorBar
    {
        private readonly TabControl owner;

        public NavigatorBar(TabControl owner)
        {
            this.owner = owner;
        }

        public VisualOrientation BarOrientation
        {
            get { return owner.Alignment == TabAlignment.Bottom ? VisualOrientation.Bottom : VisualOrientation.Top; }
            set { owner.Alignment = value == VisualOrientation.Bottom ? TabAlignment.Bottom : TabAlignment.Top; }
        }
    }

    // The navigator's own buttons (close, context) are not drawn here.
    public class NavigatorButton
    {
        public ButtonDisplayLogic ButtonDisplayLogic { get; set; }

        public ButtonDisplay CloseButtonDisplay { get; set; }
    }

    public class KryptonPage : TabPage, ISupportInitialize
    {
        public Size AutoHiddenSlideSize { get; set; }

        public int Flags { get; set; }

        public bool LastVisibleSet { get; set; }

        public string ToolTipTitle { get; set; }

        public string UniqueName { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
