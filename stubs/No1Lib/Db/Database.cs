// Stand-in for the host program's database layer (the host library is not available): one open
// Firebird connection made from a setting, and the query helpers the plug-in calls.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace No1Lib.Db
{
    public class Database
    {
        private readonly FbConnection connection;

        /// <summary>
        /// The connection string comes from the REPORTING_DB environment variable, else from the
        /// program's .config (appSettings key "ReportingDb").
        /// </summary>
        public static string ConnectionString
        {
            get { return Environment.GetEnvironmentVariable("REPORTING_DB") ?? ConfigurationManager.AppSettings["ReportingDb"]; }
        }

        public Database(string connectionString)
        {
            connection = new FbConnection(connectionString);
            connection.Open();
        }

        public FbCommand GetCommand(string sql)
        {
            return new FbCommand(sql, connection);
        }

        public object GetFirstField(string sql)
        {
            return GetFirstField(GetCommand(sql));
        }

        public object GetFirstField(FbCommand cmd)
        {
            DataTable dt = GetTable(cmd);
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        public DataRow GetFirstRow(string sql)
        {
            DataTable dt = GetTable(sql);
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        public DataTable GetTable(string sql)
        {
            return GetTable(GetCommand(sql));
        }

        /// <summary>
        /// The table has no name, so several of them can go in one DataSet (which names them).
        /// </summary>
        public DataTable GetTable(FbCommand cmd)
        {
            DataTable dt = new DataTable();
            using (FbDataAdapter da = new FbDataAdapter(cmd))
            {
                da.Fill(dt);
            }
            return dt;
        }

        public DataSet GetDataset(string sql)
        {
            DataSet ds = new DataSet("NewDataSet");
            DataTable dt = GetTable(sql);
            dt.TableName = "Table";
            ds.Tables.Add(dt);
            return ds;
        }

        public int ExecSql(string sql)
        {
            return ExecSql(GetCommand(sql));
        }

        public int ExecSql(FbCommand cmd)
        {
            return cmd.ExecuteNonQuery();
        }

        public DateTime DbDate
        {
            get { return Convert.ToDateTime(GetFirstField("SELECT CURRENT_DATE FROM RDB$DATABASE")); }
        }

        public bool HasColumn(string table, string column)
        {
            return GetTable("SELECT * FROM " + table + " WHERE 0 = 1").Columns.Contains(column);
        }

        /// <summary>
        /// Inserts (empty id) or updates one row from the given column values, as the host does:
        /// a new row gets STATUS 30, the next AUTOID and a new ID unless these are given, and the
        /// audit columns get the signed-in user and the time where the table has them. Returns the
        /// row's ID.
        /// </summary>
        public string SaveRow(string table, string id, IDictionary<string, object> values)
        {
            DataColumnCollection columns = GetTable("SELECT * FROM " + table + " WHERE 0 = 1").Columns;
            bool insert = string.IsNullOrEmpty(id);
            Dictionary<string, object> row = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> v in values)
            {
                if (columns.Contains(v.Key)) row[v.Key] = v.Value;
            }
            if (insert)
            {
                id = row.ContainsKey("ID") && Convert.ToString(row["ID"]).Length > 0 ? Convert.ToString(row["ID"]) : Guid.NewGuid().ToString();
                row["ID"] = id;
                if (columns.Contains("STATUS") && (!row.ContainsKey("STATUS") || row["STATUS"] == null)) row["STATUS"] = 30;
                if (columns.Contains("AUTOID") && !row.ContainsKey("AUTOID")) row["AUTOID"] = Utils.DbUtils.GetMaxAutoID(table);
                if (columns.Contains("USERCREATEDID")) row["USERCREATEDID"] = DbConfig.UserID;
                if (columns.Contains("TIMECREATED")) row["TIMECREATED"] = DateTime.Now;
            }
            if (columns.Contains("USERMODIFIEDID")) row["USERMODIFIEDID"] = DbConfig.UserID;
            if (columns.Contains("TIMEMODIFIED")) row["TIMEMODIFIED"] = DateTime.Now;

            FbCommand cmd = GetCommand("");
            List<string> names = new List<string>();
            int i = 0;
            foreach (KeyValuePair<string, object> v in row)
            {
                string p = "@P" + (i++);
                names.Add(insert ? p : "\"" + v.Key + "\" = " + p);
                object value = v.Value is Enum ? Convert.ToInt32(v.Value) : v.Value;
                cmd.Parameters.AddWithValue(p, value ?? DBNull.Value);
            }
            if (insert)
            {
                cmd.CommandText = "INSERT INTO " + table + " (\"" + string.Join("\", \"", row.Keys) + "\") VALUES (" + string.Join(", ", names) + ")";
            }
            else
            {
                cmd.CommandText = "UPDATE " + table + " SET " + string.Join(", ", names) + " WHERE ID = @ID";
                cmd.Parameters.AddWithValue("@ID", id);
            }
            ExecSql(cmd);
            return id;
        }
    }

    /// <summary>The signed-in user: a setting (REPORTING_USER, else appSettings "UserID").</summary>
    public static class DbConfig
    {
        public static string UserID = Environment.GetEnvironmentVariable("REPORTING_USER") ?? ConfigurationManager.AppSettings["UserID"];
    }

    public enum RoleMode
    {
        NONE = 0,
        FULL = 1,
        ADMIN = 2
    }

    /// <summary>The host's settings and its registry of other plug-ins' extension objects.</summary>
    public static class No1System
    {
        public static int GetDecimalPlaces(string key)
        {
            FbCommand cmd = Sys.Config.Db.GetCommand("SELECT INTVALUE FROM SCONFIG WHERE NAME = @NAME");
            cmd.Parameters.AddWithValue("@NAME", key);
            object value = Sys.Config.Db.GetFirstField(cmd);
            return value == null || value == DBNull.Value ? -1 : Convert.ToInt32(value);
        }

        /// <summary>No other plug-in registers extension objects here, so there is none.</summary>
        public static object GetObject(string module, string name)
        {
            return null;
        }
    }
}
