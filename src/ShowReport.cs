/*
 * Declares a message record with handle, message code, parameters, time and point fields, plus
 * ShowDialogMode, which Plugin.SendData unboxes from argument arrays.
 */
using System;
using System.Windows.Forms;
using FastReport;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Db;
using No1Lib.MiscControl;
using No1Lib.Sys;
using No1Lib.Utils;

namespace Reporting
{
    internal struct MSG
    {
        public IntPtr hwnd;
        public int message;
        public IntPtr wParam;
        public IntPtr lParam;
        public int time;
        public int pt_x;
        public int pt_y;
    }

    internal enum ShowDialogMode
    {
        Modal,
        None,
        Mdi
    }
}
