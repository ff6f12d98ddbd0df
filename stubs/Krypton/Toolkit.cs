// Stand-in for the Krypton toolkit controls (not served here): thin subclasses of the
// Windows Forms controls with the members the plug-in's designer code sets.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Only Top and Bottom here; Krypton's VisualOrientation also has Left and Right.
    /// </summary>
    public enum VisualOrientation
    {
        Top,
        Bottom
    }

    /// <summary>
    /// Only NormalPanel here; Krypton's LabelStyle has many more styles.
    /// </summary>
    public enum LabelStyle
    {
        NormalPanel
    }

    public enum ButtonStyle
    {
        LowProfile
    }

    // Palettes and themes are not drawn here; the manager is only a component.
    public class KryptonManager : Component
    {
        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }
    }

    public class KryptonForm : Form
    {
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    // Panel1 and Panel2 are panels docked inside the split container's own panels.
    public class KryptonSplitContainer : SplitContainer
    {
        public KryptonSplitContainer()
        {
            Panel1 = new KryptonPanel();
            Panel1.Dock = DockStyle.Fill;
            base.Panel1.Controls.Add(Panel1);
            Panel2 = new KryptonPanel();
            Panel2.Dock = DockStyle.Fill;
            base.Panel2.Controls.Add(Panel2);
        }

        public new KryptonPanel Panel1 { get; }

        public new KryptonPanel Panel2 { get; }
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            Values = new LabelValues(this);
        }

        public LabelValues Values { get; }

        /// <summary>
        /// Only stored and never drawn, unlike Krypton, where this style sets how the label looks.
        /// </summary>
        public LabelStyle LabelStyle { get; set; }
    }

    public class LabelValues
    {
        private readonly Control owner;

        public LabelValues(Control owner)
        {
            this.owner = owner;
        }

        public string Text
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }

    public class KryptonWrapLabel : Label
    {
    }

    // The caption is the group box's text; Panel holds the contents below it.
    public class KryptonGroupBox : GroupBox, ISupportInitialize
    {
        public KryptonGroupBox()
        {
            Values = new GroupBoxValues(this);
            Panel = new KryptonPanel();
            Panel.Dock = DockStyle.Fill;
            Controls.Add(Panel);
        }

        public GroupBoxValues Values { get; }

        public KryptonPanel Panel { get; }

        public LabelStyle CaptionStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class GroupBoxValues
    {
        private readonly Control owner;

        public GroupBoxValues(Control owner)
        {
            this.owner = owner;
        }

        public string Heading
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ButtonValues(this);
        }

        public ButtonValues Values { get; }

        /// <summary>
        /// Only stored; in Krypton this style sets how the button is drawn.
        /// </summary>
        public ButtonStyle ButtonStyle { get; set; }
    }

    public class ButtonValues
    {
        private readonly ButtonBase owner;

        public ButtonValues(ButtonBase owner)
        {
            this.owner = owner;
        }

        public Image Image
        {
            get { return owner.Image; }
            set { owner.Image = value; }
        }

        public string Text
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }
}
