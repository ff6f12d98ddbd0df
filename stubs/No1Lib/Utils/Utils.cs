// Stand-in for the host program's utilities (the host library is not available): value
// conversion, rights and small database helpers.
using System;
using System.Data;
using System.Globalization;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Db;
using No1Lib.Sys;

namespace No1Lib.Utils
{
    public static class ConvertTo
    {
        public static int Int(object value)
        {
            return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        public static bool Bool(object value)
        {
            return value != null && value != DBNull.Value && Convert.ToBoolean(value);
        }

        /// <summary>Byte arrays are read as UTF-8 text, the inverse of ByteArr.</summary>
        public static string StringEx(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            byte[] data = value as byte[];
            return data != null ? Encoding.UTF8.GetString(data) : value.ToString();
        }

        public static byte[] ByteArr(string value)
        {
            return Encoding.UTF8.GetBytes(value ?? "");
        }
    }

    public static class DbUtils
    {
        /// <summary>
        /// The signed-in user's role: ADMIN for an admin, NONE for a missing user or one whose
        /// STATUS is not 30, else FULL.
        /// </summary>
        public static RoleMode GetRole(string function)
        {
            DbMapping.SUSERRow user = new DbMapping.SUSERRow(DbConfig.UserID);
            if (user.Row == null || user.STATUS != 30) return RoleMode.NONE;
            return user.ISADMIN != 0 ? RoleMode.ADMIN : RoleMode.FULL;
        }

        public static bool CanLogin(string function)
        {
            bool ret = GetRole(function) > RoleMode.NONE;
            if (!ret) UiUtils.ShowNoRightsToAccess();
            return ret;
        }

        public static bool IsDataExists(string table, string field, object value, string exceptId)
        {
            FbCommand cmd = Config.Db.GetCommand("SELECT COUNT(*) FROM " + table + " WHERE \"" + field + "\" = @VALUE AND ID <> @ID");
            cmd.Parameters.AddWithValue("@VALUE", value);
            cmd.Parameters.AddWithValue("@ID", exceptId ?? "");
            return ConvertTo.Int(Config.Db.GetFirstField(cmd)) > 0;
        }

        /// <summary>The table's largest AUTOID plus one.</summary>
        public static long GetMaxAutoID(string table)
        {
            return Convert.ToInt64(Config.Db.GetFirstField("SELECT COALESCE(MAX(AUTOID), 0) + 1 FROM " + table));
        }

        /// <summary>Removes the Vietnamese marks: "Số lượng" gives "So luong".</summary>
        public static string LoaiBoDauTiengViet(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) sb.Append(c);
            }
            return sb.ToString().Normalize(NormalizationForm.FormC).Replace('đ', 'd').Replace('Đ', 'D');
        }
    }

    public static class UiUtils
    {
        public static void ShowNoRightsToAccess()
        {
            Msg.ShowWarning("Bạn không có quyền truy cập chức năng này");
        }
    }
}
