// Stand-in for the FastReport report engine (not served here): tables of rows, columns and cells.
using System.Xml.Linq;
using FastReport.Utils;

namespace FastReport.Table
{
    /// <summary>
    /// A table has columns (their widths) and rows (their heights), and each row holds one cell per
    /// column. RowCount and ColumnCount add or drop rows, columns and cells at the end.
    /// </summary>
    public class TableBase : ReportComponentBase, IParent
    {
        public TableBase()
        {
            Rows = new ChildCollection<TableRow>(this);
            Columns = new ChildCollection<TableColumn>(this);
        }

        public ChildCollection<TableRow> Rows { get; }

        public ChildCollection<TableColumn> Columns { get; }

        public int RowCount
        {
            get { return Rows.Count; }
            set
            {
                while (Rows.Count < value)
                {
                    TableRow row = new TableRow();
                    Rows.Add(row);
                    FillRow(row);
                }
                while (Rows.Count > value)
                {
                    Rows.RemoveAt(Rows.Count - 1);
                }
            }
        }

        public int ColumnCount
        {
            get { return Columns.Count; }
            set
            {
                while (Columns.Count < value)
                {
                    Columns.Add(new TableColumn());
                }
                while (Columns.Count > value)
                {
                    Columns.RemoveAt(Columns.Count - 1);
                }
                foreach (TableRow row in Rows)
                {
                    FillRow(row);
                }
            }
        }

        private void FillRow(TableRow row)
        {
            while (row.Cells.Count < Columns.Count)
            {
                row.Cells.Add(new TableCell());
            }
            while (row.Cells.Count > Columns.Count)
            {
                row.Cells.RemoveAt(row.Cells.Count - 1);
            }
        }

        /// <summary>
        /// Names the table's columns, rows and cells.
        /// </summary>
        public void CreateUniqueNames()
        {
            foreach (Base b in AllObjects)
            {
                b.CreateUniqueName();
            }
        }

        public void AddChild(Base child)
        {
            if (child is TableColumn) Columns.Add(child as TableColumn);
            else Rows.Add((TableRow)child);
        }

        public void RemoveChild(Base child)
        {
            if (child is TableColumn) Columns.Remove(child as TableColumn);
            else Rows.Remove(child as TableRow);
        }

        internal override void GetChildObjects(ObjectCollection list)
        {
            list.AddRange(Columns);
            list.AddRange(Rows);
        }
    }

    public class TableObject : TableBase
    {
    }

    /// <summary>
    /// Its position is the sum of the widths of the columns before it.
    /// </summary>
    public class TableColumn : ComponentBase
    {
        public TableColumn()
        {
            base.Width = 2 * Units.Centimeters;
        }

        public int Index
        {
            get { return Parent is TableBase ? (Parent as TableBase).Columns.IndexOf(this) : 0; }
        }

        public override float Left
        {
            get
            {
                float left = 0;
                for (int i = 0; i < Index; i++)
                {
                    left += (Parent as TableBase).Columns[i].Width;
                }
                return left;
            }
            set { }
        }

        public override float Top
        {
            get { return 0; }
            set { }
        }
    }

    /// <summary>
    /// Its position is the sum of the heights of the rows above it.
    /// </summary>
    public class TableRow : ComponentBase, IParent
    {
        public TableRow()
        {
            Cells = new ChildCollection<TableCell>(this);
            base.Height = 0.5f * Units.Centimeters;
        }

        internal ChildCollection<TableCell> Cells { get; }

        public TableCell this[int index]
        {
            get { return Cells[index]; }
        }

        /// <summary>
        /// The value is only stored and saved, so the row keeps its set height. In FastReport, an
        /// auto-sized row is resized to fit its cells' text when the report is prepared.
        /// </summary>
        public bool AutoSize { get; set; }

        public float MinHeight { get; set; }

        public int Index
        {
            get { return Parent is TableBase ? (Parent as TableBase).Rows.IndexOf(this) : 0; }
        }

        public override float Left
        {
            get { return 0; }
            set { }
        }

        public override float Top
        {
            get
            {
                float top = 0;
                for (int i = 0; i < Index; i++)
                {
                    top += (Parent as TableBase).Rows[i].Height;
                }
                return top;
            }
            set { }
        }

        public void AddChild(Base child)
        {
            Cells.Add((TableCell)child);
        }

        public void RemoveChild(Base child)
        {
            Cells.Remove(child as TableCell);
        }

        internal override void GetChildObjects(ObjectCollection list)
        {
            list.AddRange(Cells);
        }

        internal override void WriteProperties(XElement e)
        {
            base.WriteProperties(e);
            e.SetAttributeValue("AutoSize", AutoSize.ToString());
            e.SetAttributeValue("MinHeight", Xml.F(MinHeight));
        }

        internal override void ReadProperties(XElement e)
        {
            base.ReadProperties(e);
            AutoSize = Xml.Str(e, "AutoSize", "False") == "True";
            MinHeight = Xml.Float(e, "MinHeight");
        }
    }

    /// <summary>
    /// A text in a table row; it sits in the column of the same index, and spans ColSpan columns
    /// and RowSpan rows.
    /// </summary>
    public class TableCell : TextObject
    {
        public int ColSpan { get; set; } = 1;

        public int RowSpan { get; set; } = 1;

        private TableRow Row
        {
            get { return Parent as TableRow; }
        }

        private TableBase Table
        {
            get { return Row == null ? null : Row.Parent as TableBase; }
        }

        private int Index
        {
            get { return Row == null ? 0 : Row.Cells.IndexOf(this); }
        }

        public override float Left
        {
            get { return Table == null || Index >= Table.Columns.Count ? 0 : Table.Columns[Index].Left; }
            set { }
        }

        public override float Top
        {
            get { return 0; }
            set { }
        }

        public override float Width
        {
            get
            {
                if (Table == null) return base.Width;
                float width = 0;
                for (int i = Index; i < Index + ColSpan && i < Table.Columns.Count; i++)
                {
                    width += Table.Columns[i].Width;
                }
                return width;
            }
            set { }
        }

        public override float Height
        {
            get
            {
                if (Table == null) return Row == null ? base.Height : Row.Height;
                float height = 0;
                for (int i = Row.Index; i < Row.Index + RowSpan && i < Table.Rows.Count; i++)
                {
                    height += Table.Rows[i].Height;
                }
                return height;
            }
            set { }
        }

        internal override void WriteProperties(XElement e)
        {
            base.WriteProperties(e);
            e.SetAttributeValue("ColSpan", ColSpan);
            e.SetAttributeValue("RowSpan", RowSpan);
        }

        internal override void ReadProperties(XElement e)
        {
            base.ReadProperties(e);
            ColSpan = Xml.Int(e, "ColSpan", 1);
            RowSpan = Xml.Int(e, "RowSpan", 1);
        }
    }
}
