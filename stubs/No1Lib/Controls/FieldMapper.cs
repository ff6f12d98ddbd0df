// Stand-in for the host library's field mapper and form manager (the host library is not
// available): they bind a form's inputs to one row of a table and save it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Utils;

namespace No1Lib.Sys
{
    /// <summary>
    /// One column of the mapped row. Value is the EditControl's EditValue when there is an edit
    /// control, else the value read by Fill or set through the mapper's indexer.
    /// </summary>
    public class No1FieldMap
    {
        private object value;

        public No1FieldMap()
        {
            AllowEmpty = true;
            AllowDuplicate = true;
        }

        public string DataField { get; set; }
        public INo1Control EditControl { get; set; }
        public Control LabelControl { get; set; }
        public string RefTable { get; set; }
        public bool AllowEmpty { get; set; }
        public bool AllowDuplicate { get; set; }

        public object Value
        {
            get { return EditControl != null ? EditControl.EditValue : value; }
            set
            {
                this.value = value;
                if (EditControl != null) EditControl.EditValue = value;
            }
        }
    }

    /// <summary>Binds Maps to the row of Table whose ID is ID ("" for a new row).</summary>
    public class No1FieldMapper : Component, ISupportInitialize
    {
        private List<No1FieldMap> maps = new List<No1FieldMap>();
        private DataRow row;
        private bool filling;

        public event EventHandler Changed;

        public string Table { get; set; }
        public string ID { get; set; }
        public bool IsChanged { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<No1FieldMap> Maps
        {
            get { return maps; }
        }

        /// <summary>The map of a field; a field that is not mapped yet gets a new map.</summary>
        public No1FieldMap this[string field]
        {
            get
            {
                foreach (No1FieldMap m in maps)
                {
                    if (m.DataField == field) return m;
                }
                No1FieldMap map = new No1FieldMap() { DataField = field };
                maps.Add(map);
                return map;
            }
        }

        private DataRow ReadRow(string id)
        {
            FbCommand cmd = Config.Db.GetCommand("SELECT * FROM " + Table + " WHERE ID = @ID");
            cmd.Parameters.AddWithValue("@ID", id ?? "");
            DataTable dt = Config.Db.GetTable(cmd);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>
        /// Reads the row and puts its values in the maps and edit controls. "" (or an ID that is not
        /// found) starts a new row: the edit controls are cleared and the values already set
        /// through the indexer stay.
        /// </summary>
        public void Fill(string id)
        {
            row = id.Length == 0 ? null : ReadRow(id);
            ID = row == null ? "" : id;
            filling = true;
            foreach (No1FieldMap m in maps)
            {
                if (row != null) m.Value = row[m.DataField] == DBNull.Value ? null : row[m.DataField];
                else if (m.EditControl != null) m.Value = null;
            }
            filling = false;
            IsChanged = false;
        }

        /// <summary>
        /// Checks the maps (an empty field that may not be empty, or a value already used by another
        /// row when that is not allowed, gives a warning and false), then inserts or updates the
        /// row and keeps its ID. A new row also gets the table's next AUTOID where it has one.
        /// </summary>
        public bool Update()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (No1FieldMap m in maps)
            {
                object v = m.Value;
                bool empty = v == null || v == DBNull.Value || v.ToString().Trim().Length == 0;
                if (!m.AllowEmpty && empty)
                {
                    Msg.ShowWarning("Mời bạn nhập [" + GetCaption(m) + "]");
                    return false;
                }
                if (!m.AllowDuplicate && !empty && DbUtils.IsDataExists(Table, m.DataField, v, ID))
                {
                    Msg.ShowWarning("[" + GetCaption(m) + "] đã tồn tại");
                    return false;
                }
                // A new row leaves out empty values so the columns keep their defaults.
                if (ID.Length > 0 || v != null) values[m.DataField] = v;
            }
            ID = Config.Db.SaveRow(Table, ID, values);
            row = ReadRow(ID);
            IsChanged = false;
            return true;
        }

        private static string GetCaption(No1FieldMap m)
        {
            return m.LabelControl == null ? m.DataField : m.LabelControl.Text.Trim().TrimEnd(':');
        }

        /// <summary>The row as last read or saved; null for a new row.</summary>
        public DataRow GetDataRow()
        {
            return row;
        }

        public void RaiseChangedEvent()
        {
            IsChanged = true;
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        void EditControl_TextChanged(object sender, EventArgs e)
        {
            if (!filling) RaiseChangedEvent();
        }

        public void BeginInit()
        {
        }

        /// <summary>A text change in an edit control counts as a change of the row.</summary>
        public void EndInit()
        {
            foreach (No1FieldMap m in maps)
            {
                Control c = m.EditControl as Control;
                if (c != null) c.TextChanged += new EventHandler(EditControl_TextChanged);
            }
        }
    }

    public class No1UpdateList
    {
        public No1FieldMapper FieldMapper { get; set; }
    }

    /// <summary>Saves the mappers of a form together; a change in one enables the save button.</summary>
    public class No1Manager : Component, ISupportInitialize
    {
        private List<No1UpdateList> updateList = new List<No1UpdateList>();

        public Button SaveButton { get; set; }
        public Button CancelButton { get; set; }
        public ToolStripButton SaveStripButton { get; set; }
        public ToolStripButton CancelStripButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<No1UpdateList> UpdateList
        {
            get { return updateList; }
        }

        public bool CanClose
        {
            get { return true; }
        }

        /// <summary>Updates every mapper in order and stops at the first that fails.</summary>
        public bool Update()
        {
            foreach (No1UpdateList u in updateList)
            {
                if (!u.FieldMapper.Update()) return false;
            }
            return true;
        }

        void mapper_Changed(object sender, EventArgs e)
        {
            if (SaveButton != null) SaveButton.Enabled = true;
            if (SaveStripButton != null) SaveStripButton.Enabled = true;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            foreach (No1UpdateList u in updateList)
            {
                u.FieldMapper.Changed += new EventHandler(mapper_Changed);
            }
        }
    }
}
