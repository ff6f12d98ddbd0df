// Stand-in for the host program's configuration and message boxes (the host library is not
// available).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using No1Lib.Db;

namespace No1Lib.Sys
{
    public static class Config
    {
        private static Database db;
        private static readonly Dictionary<string, TableAddEditConfig> addEditTypes = new Dictionary<string, TableAddEditConfig>();

        /// <summary>Opened on first use from Database.ConnectionString.</summary>
        public static Database Db
        {
            get { return db ?? (db = new Database(Database.ConnectionString)); }
            set { db = value; }
        }

        public static void RegisterAddEditType(TableAddEditConfig cfg)
        {
            addEditTypes[cfg.Table] = cfg;
        }

        public static TableAddEditConfig GetAddEditType(string table)
        {
            TableAddEditConfig cfg;
            return addEditTypes.TryGetValue(table, out cfg) ? cfg : null;
        }
    }

    /// <summary>The add/edit form the host opens for a table's rows.</summary>
    public class TableAddEditConfig
    {
        public string Table;
        public Type FormType;

        public TableAddEditConfig(string table, bool isSystem, Type formType, bool isDialog)
        {
            Table = table;
            FormType = formType;
        }
    }

    public static class Msg
    {
        /// <summary>
        /// When set, every message goes here as (kind, text) and its answer is returned, with no
        /// window; kind is Info, Warning, Error or YesNo.
        /// </summary>
        public static Func<string, string, DialogResult> Handler;

        private static DialogResult Show(string kind, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (Handler != null) return Handler(kind, text);
            return MessageBox.Show(text, Application.ProductName, buttons, icon);
        }

        public static void ShowInfo(string text)
        {
            Show("Info", text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarning(string text)
        {
            Show("Warning", text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowError(string text)
        {
            Show("Error", text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowYesNo(string text)
        {
            return Show("YesNo", text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
