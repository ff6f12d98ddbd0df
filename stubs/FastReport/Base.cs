// Stand-in for the FastReport report engine (not served here): the object tree the plug-in builds and walks.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Xml.Linq;

namespace FastReport
{
    /// <summary>
    /// An object that takes child objects: AddChild puts the child where its type belongs.
    /// </summary>
    public interface IParent
    {
        /// <summary>
        /// FastReport's IParent also declares CanContain, GetChildObjects, GetChildOrder,
        /// SetChildOrder and UpdateLayout; this stub has only these two.
        /// </summary>
        void AddChild(Base child);
        void RemoveChild(Base child);
    }

    /// <summary>
    /// A snapshot list of objects, as ChildObjects and AllObjects return it.
    /// </summary>
    public class ObjectCollection : List<Base>
    {
    }

    /// <summary>
    /// A list of child objects that sets the Parent of what is put in it.
    /// </summary>
    public class ChildCollection<T> : Collection<T> where T : Base
    {
        private readonly Base owner;

        internal ChildCollection(Base owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.SetParentCore(owner);
        }

        protected override void SetItem(int index, T item)
        {
            this[index].SetParentCore(null);
            base.SetItem(index, item);
            item.SetParentCore(owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].SetParentCore(null);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                item.SetParentCore(null);
            }
            base.ClearItems();
        }
    }

    public abstract class Base
    {
        private Base parent;
        private string name = "";

        public string Name
        {
            get { return name; }
            set { name = value ?? ""; }
        }

        /// <summary>
        /// Setting the parent moves the object: it leaves the old parent and is added to the new one.
        /// </summary>
        public Base Parent
        {
            get { return parent; }
            set
            {
                if (parent == value) return;
                if (parent is IParent) (parent as IParent).RemoveChild(this);
                if (value is IParent) (value as IParent).AddChild(this);
            }
        }

        public Report Report
        {
            get
            {
                Base b = this;
                while (b != null && !(b is Report)) b = b.parent;
                return b as Report;
            }
        }

        public ObjectCollection ChildObjects
        {
            get
            {
                ObjectCollection list = new ObjectCollection();
                GetChildObjects(list);
                return list;
            }
        }

        /// <summary>
        /// Every object below this one, depth first.
        /// </summary>
        public ObjectCollection AllObjects
        {
            get
            {
                ObjectCollection list = new ObjectCollection();
                AddAll(list);
                return list;
            }
        }

        internal void SetParentCore(Base value)
        {
            parent = value;
        }

        internal virtual void GetChildObjects(ObjectCollection list)
        {
        }

        private void AddAll(ObjectCollection list)
        {
            foreach (Base child in ChildObjects)
            {
                list.Add(child);
                child.AddAll(list);
            }
        }

        /// <summary>
        /// Puts value into a single-object slot of this parent, releasing the old one.
        /// </summary>
        internal void SetSlot<T>(ref T slot, T value) where T : Base
        {
            if (slot != null) slot.SetParentCore(null);
            slot = value;
            if (value != null) value.SetParentCore(this);
        }

        /// <summary>
        /// Names the object after its type with the smallest number not used by another object of
        /// the report (or of the tree it is in, when it is not in a report yet): Text1, Table2, Page1.
        /// </summary>
        public void CreateUniqueName()
        {
            Base root = this;
            while (root.parent != null) root = root.parent;
            HashSet<string> used = new HashSet<string>();
            if (root != this) used.Add(root.Name);
            foreach (Base b in root.AllObjects)
            {
                if (b != this) used.Add(b.Name);
            }
            string baseName = BaseName();
            int i = 1;
            while (used.Contains(baseName + i.ToString())) i++;
            Name = baseName + i.ToString();
        }

        private string BaseName()
        {
            string s = GetType().Name;
            if (s == "ReportPage") return "Page";
            if (s.EndsWith("Object")) s = s.Substring(0, s.Length - 6);
            else if (s.EndsWith("Band")) s = s.Substring(0, s.Length - 4);
            else if (s.StartsWith("Table") && s.Length > 5) s = s.Substring(5);
            return s;
        }

        #region Template
        /// <summary>
        /// Templates here are written and read through XElement attributes. FastReport instead
        /// serializes objects through its FRWriter and FRReader.
        /// </summary>
        internal virtual void WriteProperties(XElement e)
        {
            e.SetAttributeValue("Name", Name);
        }

        internal virtual void ReadProperties(XElement e)
        {
            Name = Xml.Str(e, "Name", "");
        }
        #endregion
    }

    public abstract class ComponentBase : Base
    {
        private float left;
        private float top;
        private float width;
        private float height;

        public virtual float Left
        {
            get { return left; }
            set { left = value; }
        }

        public virtual float Top
        {
            get { return top; }
            set { top = value; }
        }

        public virtual float Width
        {
            get { return width; }
            set { width = value; }
        }

        public virtual float Height
        {
            get { return height; }
            set { height = value; }
        }

        public RectangleF Bounds
        {
            get { return new RectangleF(Left, Top, Width, Height); }
            set
            {
                Left = value.Left;
                Top = value.Top;
                Width = value.Width;
                Height = value.Height;
            }
        }

        public float AbsLeft
        {
            get { return Left + (Parent is ComponentBase ? (Parent as ComponentBase).AbsLeft : 0); }
        }

        public float AbsTop
        {
            get { return Top + (Parent is ComponentBase ? (Parent as ComponentBase).AbsTop : 0); }
        }

        internal override void WriteProperties(XElement e)
        {
            base.WriteProperties(e);
            e.SetAttributeValue("Left", Xml.F(Left));
            e.SetAttributeValue("Top", Xml.F(Top));
            e.SetAttributeValue("Width", Xml.F(Width));
            e.SetAttributeValue("Height", Xml.F(Height));
        }

        internal override void ReadProperties(XElement e)
        {
            base.ReadProperties(e);
            Left = Xml.Float(e, "Left");
            Top = Xml.Float(e, "Top");
            Width = Xml.Float(e, "Width");
            Height = Xml.Float(e, "Height");
        }
    }

    public abstract class ReportComponentBase : ComponentBase
    {
        private Border border = new Border();

        /// <summary>
        /// Assigning a border copies it, so two objects never share one.
        /// </summary>
        public Border Border
        {
            get { return border; }
            set { border = value.Clone(); }
        }

        /// <summary>
        /// Fill starts null here, and FillColor is stored apart from it. In FastReport, Fill starts
        /// as a SolidFill and FillColor reads and writes that fill's color.
        /// </summary>
        public FillBase Fill { get; set; }

        public Color FillColor { get; set; } = Color.Transparent;

        public string Bookmark { get; set; } = "";

        internal override void WriteProperties(XElement e)
        {
            base.WriteProperties(e);
            e.SetAttributeValue("Border.Lines", Border.Lines.ToString());
            e.SetAttributeValue("Border.Color", Xml.C(Border.Color));
            e.SetAttributeValue("Border.TopLine.Style", Border.TopLine.Style.ToString());
            e.SetAttributeValue("Border.TopLine.Color", Xml.C(Border.TopLine.Color));
            e.SetAttributeValue("FillColor", Xml.C(FillColor));
            if (Fill is GlassFill)
            {
                GlassFill g = Fill as GlassFill;
                e.SetAttributeValue("GlassFill.Color", Xml.C(g.Color));
                e.SetAttributeValue("GlassFill.Blend", Xml.F(g.Blend));
                e.SetAttributeValue("GlassFill.Hatch", g.Hatch.ToString());
            }
            e.SetAttributeValue("Bookmark", Bookmark);
        }

        internal override void ReadProperties(XElement e)
        {
            base.ReadProperties(e);
            Border.Lines = Xml.Enum(e, "Border.Lines", BorderLines.None);
            Border.Color = Xml.Color(e, "Border.Color", Color.Black);
            Border.TopLine.Style = Xml.Enum(e, "Border.TopLine.Style", LineStyle.Solid);
            Border.TopLine.Color = Xml.Color(e, "Border.TopLine.Color", Color.Black);
            FillColor = Xml.Color(e, "FillColor", Color.Transparent);
            if (e.Attribute("GlassFill.Color") != null)
            {
                Fill = new GlassFill(Xml.Color(e, "GlassFill.Color", Color.White), Xml.Float(e, "GlassFill.Blend"),
                    Xml.Str(e, "GlassFill.Hatch", "False") == "True");
            }
            Bookmark = Xml.Str(e, "Bookmark", "");
        }
    }

    /// <summary>
    /// Reads and writes the attribute values of a template.
    /// </summary>
    internal static class Xml
    {
        public static string F(float value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static string C(Color value)
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(value);
        }

        public static string Str(XElement e, string name, string def)
        {
            XAttribute a = e.Attribute(name);
            return a == null ? def : a.Value;
        }

        public static float Float(XElement e, string name)
        {
            XAttribute a = e.Attribute(name);
            return a == null ? 0 : float.Parse(a.Value, CultureInfo.InvariantCulture);
        }

        public static int Int(XElement e, string name, int def)
        {
            XAttribute a = e.Attribute(name);
            return a == null ? def : int.Parse(a.Value, CultureInfo.InvariantCulture);
        }

        public static Color Color(XElement e, string name, Color def)
        {
            XAttribute a = e.Attribute(name);
            return a == null ? def : (Color)System.ComponentModel.TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(a.Value);
        }

        public static T Enum<T>(XElement e, string name, T def) where T : struct
        {
            XAttribute a = e.Attribute(name);
            return a == null ? def : (T)System.Enum.Parse(typeof(T), a.Value);
        }
    }
}
