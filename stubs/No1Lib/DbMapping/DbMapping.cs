// Stand-in for the host program's table mapping (the host library is not available): the rows,
// field names and settings of the host tables that the plug-in reads and writes.
using System;
using System.Collections.Generic;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Sys;
using No1Lib.Utils;

namespace DbMapping
{
    /// <summary>One row of a host table by ID; Update writes the columns that were set.</summary>
    public abstract class MappedRow
    {
        private readonly string table;
        private readonly Dictionary<string, object> changed = new Dictionary<string, object>();
        private bool isNew;

        /// <summary>The row as read; for a new row, an empty row of the table's columns.</summary>
        public DataRow Row { get; private set; }

        protected MappedRow(string table, string id)
        {
            this.table = table;
            isNew = id == null;
            FbCommand cmd = Config.Db.GetCommand("SELECT * FROM " + table + " WHERE " + (isNew ? "0 = 1" : "ID = @ID"));
            if (!isNew) cmd.Parameters.AddWithValue("@ID", id);
            DataTable dt = Config.Db.GetTable(cmd);
            Row = dt.Rows.Count > 0 ? dt.Rows[0] : (isNew ? dt.NewRow() : null);
        }

        protected object Get(string field)
        {
            object value;
            if (changed.TryGetValue(field, out value)) return value;
            return Row == null || Row[field] == DBNull.Value ? null : Row[field];
        }

        /// <summary>A blob column; an empty array where the column is NULL.</summary>
        protected byte[] Bytes(string field)
        {
            return (byte[])Get(field) ?? new byte[0];
        }

        protected void Set(string field, object value)
        {
            changed[field] = value;
        }

        public string ID
        {
            get { return ConvertTo.StringEx(Get("ID")); }
        }

        public void Update()
        {
            string id = Config.Db.SaveRow(table, isNew ? "" : ID, changed);
            changed["ID"] = id;
            isNew = false;
        }
    }

    public class SREPORTRow : MappedRow
    {
        public SREPORTRow() : base("SREPORT", null) { }
        public SREPORTRow(string id) : base("SREPORT", id) { }

        public string NAME { get { return ConvertTo.StringEx(Get("NAME")); } set { Set("NAME", value); } }
        public string NOTE { get { return ConvertTo.StringEx(Get("NOTE")); } set { Set("NOTE", value); } }
        public string PARENTID { get { return ConvertTo.StringEx(Get("PARENTID")); } set { Set("PARENTID", value); } }
        public string PARENTDIR { get { return ConvertTo.StringEx(Get("PARENTDIR")); } set { Set("PARENTDIR", value); } }
        public string SORTORDER { get { return ConvertTo.StringEx(Get("SORTORDER")); } set { Set("SORTORDER", value); } }
        public int ITEMTYPE { get { return ConvertTo.Int(Get("ITEMTYPE")); } set { Set("ITEMTYPE", value); } }
        public long AUTOID { get { return Convert.ToInt64(Get("AUTOID") ?? 0L); } set { Set("AUTOID", value); } }
        public string SIMAGEID { get { return ConvertTo.StringEx(Get("SIMAGEID")); } set { Set("SIMAGEID", value); } }
        public byte[] SQL { get { return Bytes("SQL"); } set { Set("SQL", value); } }
        public byte[] TEMPLATE { get { return Bytes("TEMPLATE"); } set { Set("TEMPLATE", value); } }
        public byte[] PARAMS { get { return Bytes("PARAMS"); } set { Set("PARAMS", value); } }
    }

    public class SUSERRow : MappedRow
    {
        public SUSERRow(string id) : base("SUSER", id ?? "") { }

        public string NAME { get { return ConvertTo.StringEx(Get("NAME")); } }
        public int ISADMIN { get { return ConvertTo.Int(Get("ISADMIN")); } }
        public int STATUS { get { return ConvertTo.Int(Get("STATUS")); } }
    }

    public static class SREPORTInfo
    {
        public const string ID = "ID";
        public const string NAME = "NAME";
        public const string NOTE = "NOTE";
        public const string TYPE = "ITEMTYPE";
        public const string PARAMS = "PARAMS";
        public const string PARENTID = "PARENTID";
        public const string PARENTDIR = "PARENTDIR";
        public const string SIMAGEID = "SIMAGEID";
        public const string SORTORDER = "SORTORDER";
        public const string SQL = "SQL";
    }

    /// <summary>Field names of the SUSERREQUEST table that Plugin.Connect creates.</summary>
    public static class SUSERREQUESTInfo
    {
        public const string SUSERREQUESTID = "ID";
        public const string NAME = "NAME";
        public const string SPURPOSE = "NOTE";
        public const string ISDIR = "ITEMTYPE";
        public const string COLUMNINFO = "PARAMS";
        public const string SAYCAPTION = "CAPTIONS";
        public const string SQLQUERY = "SQL";
        public const string IIMAGEID = "SIMAGEID";
        public const string PARENTID = "PARENTID";
        public const string PARENTDIR = "PARENTDIR";
        public const string SORTORDER = "SORTORDER";
    }

    public static class Tables
    {
        public const string SUSERREQUEST = "SUSERREQUEST";
        public const string SIMAGE = "SIMAGE";
        public const string IMAGE = "SIMAGE";
    }

    /// <summary>The company settings: TEXTVALUE of the SCONFIG rows of these names.</summary>
    public static class SystemConfig
    {
        private static string Text(string name)
        {
            FbCommand cmd = Config.Db.GetCommand("SELECT TEXTVALUE FROM SCONFIG WHERE NAME = @NAME");
            cmd.Parameters.AddWithValue("@NAME", name);
            return ConvertTo.StringEx(Config.Db.GetFirstField(cmd));
        }

        public static string CompanyName { get { return Text("CompanyName"); } }
        public static string CompanyAddress { get { return Text("CompanyAddress"); } }
        public static string CompanyPhone { get { return Text("CompanyPhone"); } }
        public static string CompanyEmail { get { return Text("CompanyEmail"); } }
    }
}

namespace DbMapping.Functions
{
    /// <summary>Function codes of the host's rights.</summary>
    public static class CM
    {
        public const string Báocáo = "CM.BAOCAO";
    }
}
