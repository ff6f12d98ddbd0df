// Stand-in for the host library's input controls (the host library is not available): text,
// number, date, check box and lookup inputs that all expose EditValue.
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using No1Lib.Utils;

namespace No1Lib.Sys
{
    /// <summary>An input whose value is read and written as one object.</summary>
    public interface INo1Control
    {
        object EditValue { get; set; }
    }

    public delegate void No1ControlChangedHandler(object sender, object value);

    /// <summary>EditValue is the text; every text change raises OnEditValueChanged.</summary>
    public class No1TextBox : TextBox, INo1Control
    {
        public event No1ControlChangedHandler OnEditValueChanged;

        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (OnEditValueChanged != null) OnEditValueChanged(this, EditValue);
        }
    }

    /// <summary>EditValue is the decimal Value.</summary>
    public class No1NumericUpDown : NumericUpDown, INo1Control
    {
        public object EditValue
        {
            get { return Value; }
            set { Value = value == null || value == DBNull.Value ? 0 : Convert.ToDecimal(value); }
        }
    }

    /// <summary>
    /// EditValue is the date, or null when the check box is cleared. ShowTime adds hours and
    /// minutes to the display and keeps the time in EditValue.
    /// </summary>
    public class No1DatePicker : DateTimePicker, INo1Control
    {
        private bool showTime;

        public No1DatePicker()
        {
            ShowCheckBox = true;
            Format = DateTimePickerFormat.Custom;
            CustomFormat = "dd/MM/yyyy";
        }

        public bool ShowTime
        {
            get { return showTime; }
            set
            {
                showTime = value;
                CustomFormat = value ? "dd/MM/yyyy HH:mm" : "dd/MM/yyyy";
            }
        }

        public object EditValue
        {
            get
            {
                if (!Checked) return null;
                return showTime ? Value : Value.Date;
            }
            set
            {
                if (value == null || value == DBNull.Value)
                {
                    Checked = false;
                }
                else
                {
                    Value = Convert.ToDateTime(value);
                    Checked = true;
                }
            }
        }
    }

    /// <summary>EditValue is Checked.</summary>
    public class No1CheckBox : CheckBox, INo1Control
    {
        public object EditValue
        {
            get { return Checked; }
            set { Checked = ConvertTo.Bool(value); }
        }
    }

    public enum LookupStyle
    {
        Combo = 0,
        Image = 1
    }

    /// <summary>
    /// A drop-down list of the NAME of a table's rows; EditValue is the chosen row's ID. A value
    /// that is not among the choices is kept as it is (no row shown).
    /// </summary>
    public class No1LookupEdit : ComboBox, INo1Control, ISupportInitialize
    {
        private object editValue;

        public No1LookupEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public LookupStyle LookupStyle { get; set; }

        public bool ShowManagementMenuItem { get; set; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value == DBNull.Value ? null : value;
                int index = -1;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (editValue != null && ((LookupItem)Items[i]).ID == editValue.ToString()) index = i;
                }
                SelectedIndex = index;
            }
        }

        /// <summary>The ID and NAME of the table's rows, only those with STATUS 30 where it has STATUS.</summary>
        internal static DataTable GetIdName(string table)
        {
            string sql = "SELECT ID, NAME FROM " + table;
            if (Config.Db.HasColumn(table, "STATUS")) sql += " WHERE STATUS = 30";
            return Config.Db.GetTable(sql + " ORDER BY NAME");
        }

        public void LoadData(string table)
        {
            Items.Clear();
            foreach (DataRow r in GetIdName(table).Rows)
            {
                Items.Add(new LookupItem(r["ID"].ToString(), r["NAME"].ToString()));
            }
            EditValue = editValue;
        }

        public void LoadDefaultValue()
        {
            if (Items.Count > 0) EditValue = ((LookupItem)Items[0]).ID;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndex >= 0) editValue = ((LookupItem)Items[SelectedIndex]).ID;
            base.OnSelectedIndexChanged(e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>One choice of a lookup: shows NAME, carries ID.</summary>
    internal class LookupItem
    {
        public readonly string ID;
        public readonly string Name;

        public LookupItem(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
