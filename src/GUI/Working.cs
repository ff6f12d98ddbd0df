/*
 * Shows a small modal wait dialog while report data is fetched on a background thread. Load starts
 * a BackgroundWorker that passes the stored report ID, parameter controls and SQL to
 * InternalUtils.GetFilteredData and keeps the result in ds. When the worker completes, the handler
 * sets the dialog result, which closes the form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using No1Lib.Sys;
using No1Lib.Db;

namespace Reporting.GUI
{
    public partial class Working : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        private Dictionary<DataRow, INo1Control> lstControls = null;
        internal DataSet ds;
        private string sql, ReportID;
        private BackgroundWorker bw = new BackgroundWorker();

        public Working(string ReportID, Dictionary<DataRow, INo1Control> lstControls, string sql)
        {
            InitializeComponent();

            this.lstControls = lstControls;
            this.ReportID = ReportID;
            this.sql = sql;
        }

        private void Working_Load(object sender, EventArgs e)
        {
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// OK is set even when the fetch failed, so callers must test ds for null.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            this.ds = InternalUtils.GetFilteredData(ReportID, lstControls, sql);
        }
    }
}
