/*
 * Builds FastReport reports, then shows, designs or prints them. The main ShowReport overload
 * loads a template from bytes and adds system variables, the logo, parameters and a DataSet. It
 * then returns the report, prints it to a named printer, opens a designer page or shows a modal
 * viewer. Four wrapper overloads read the template bytes from a file or a database column and the
 * data from SQL. PrintDataGridView builds a report from nothing out of a grid's visible columns,
 * using choices from a print dialog cached per grid. PrintReportByImage and PrintReportByRtf print
 * a report by exporting it to an image or to RTF first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using FastReport;
using FastReport.Data;
using FastReport.Export.Image;
using FastReport.Export.RichText;
using FastReport.Table;
using FastReport.Utils;
using Reporting.Classes;
using No1Lib.Sys;

namespace Reporting
{
    /// <summary>
    /// Every member is static; the only state is the dialog cache in hstPrint.
    /// </summary>
    internal class ReportProcessor
    {
        /// <summary>
        /// Keys are DataGridView instances and values their No1DataGridPrinter dialogs, so a grid
        /// printed again reuses its dialog; the table is created on first use.
        /// </summary>
        static Hashtable hstPrint = null;

        /// <summary>
        /// Passes the grid's inner GridView, so the dialog cache is keyed by that inner view.
        /// </summary>
        internal static void PrintDataGrid(No1DataGrid datagrid)
        {
            Reporting.ReportProcessor.PrintDataGridView(datagrid.GridView);
        }

        /// <summary>
        /// Outcomes are checked in this order: returnReportOnly, then a non-empty PrinterName, then
        /// showDesigner, otherwise a modal viewer. SystemVars and PrinterName must not be null, and
        /// fileName must not be null on the designer path.
        /// </summary>
        internal static Report ShowReport(bool showDesigner, DataSet ds, byte[] data, string caption, Dictionary<string, object> SystemVars, ShowDialogMode mode,
            string PrinterName, string TableName, string Field, string id, string fileName, bool returnReportOnly)
        {
            Report rpt = new Report();
            // Null or empty data leaves a blank report; any exception from Load is swallowed, so
            // the steps below still run on whatever Load left behind.
            if (data != null && data.Length > 0)
            {
                try
                {
                    // The bytes are copied in and the stream is rewound, so Load reads from the
                    // start.
                    MemoryStream s = new MemoryStream();
                    s.Write(data, 0, data.Length);
                    s.Seek(0, System.IO.SeekOrigin.Begin);
                    rpt.Load(s);

                }
                catch
                {
                }
            }
            // Each dictionary entry becomes one SystemVariable with the same name and value.
            foreach (string name in SystemVars.Keys)
            {
                SystemVariable variable = new SystemVariable();
                variable.Name = name;
                variable.Value = SystemVars[name];
                rpt.Dictionary.SystemVariables.Add(variable);
            }

            // Logo, parameters and data are applied before branching, so every outcome gets them.
            PutLogo(rpt);
            InternalUtils.AddParameter(rpt);

            InternalUtils.SetDataSource(rpt, ds, "", null);
            
            if (returnReportOnly==true)
            {
                // The report is returned unprepared, with number formats already applied for the
                // caller's own Prepare.
                InternalUtils.ApplyNumFormat(rpt);
                return rpt;
            }

            // A printer name takes precedence over showDesigner and prints with no dialog.
            if (PrinterName.Length > 0)
            {
                rpt.PrintSettings.Printer = PrinterName;
                rpt.PrintSettings.ShowDialog = false;
                // A new PrinterSettings refers to the default printer, so the paper source comes
                // from the default printer's page settings.
                rpt.PrintSettings.PaperSource = new PrinterSettings().DefaultPageSettings.PaperSource.RawKind;
                InternalUtils.ApplyNumFormat(rpt);
                // Prepare has to run first because PrintPrepared prints the pages it builds.
                rpt.Prepare();
                rpt.PrintPrepared();
            }
            else if (showDesigner)
            {
                // The designer page gets the table, field and id so it can tell which record the
                // template belongs to, and the DataSet for its preview; a template from a file is
                // saved back to that file.
                ReportDesignerByField reportDesignerByField = InternalUtils.MainForm.CreatePage<ReportDesignerByField>(caption);
                // If CreatePage returns null, nothing opens, but rpt is still returned.
                if (reportDesignerByField != null)
                {
                    reportDesignerByField.SetData(rpt, TableName, Field, id, ds);
                    if (fileName.Length > 0) reportDesignerByField.SetData(rpt, fileName);
                }
            }
            else
            {
                InternalUtils.ApplyNumFormat(rpt);
                // ShowDialog blocks until the viewer closes, and only then is rpt returned.
                new ReportViewer(rpt) { Text = caption }.ShowDialog();
            }
            return rpt;
        }

        /// <summary>
        /// The PrintPage handler never sets HasMorePages, so the document prints one page: the
        /// whole report exported as one image (SeparateFiles is false).
        /// </summary>
        internal static void PrintReportByImage(Report rpt)
        {
            PrintDocument pd = new PrintDocument();
            // Zero margins make MarginBounds equal the page, so the image is scaled to fill it.
            pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            pd.PrintPage += delegate(object sender, PrintPageEventArgs args)
                                {
                                    using (MemoryStream stream = new MemoryStream())
                                    {
                                        ImageExport imageExport = new ImageExport();
                                        imageExport.OpenAfterExport = false;
                                        imageExport.SeparateFiles = false;
                                        // The export runs inside the handler each time the page is
                                        // printed.
                                        rpt.Export(imageExport, stream);
                                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                                        // Image.FromStream needs its stream for the image's
                                        // lifetime, so the image is disposed inside the stream's
                                        // using block.
                                        using (Image img = Image.FromStream(stream))
                                            args.Graphics.DrawImage(img, args.MarginBounds);
                                    }
                                };
            pd.Print();
        }

        /// <summary>
        /// The report goes through RTF export into an unshown RichTextBox, which
        /// RichTextBoxPrintHelper then prints.
        /// </summary>
        internal static void PrintReportByRtf(Report rpt)
        {
            MemoryStream stream = new MemoryStream();
            RTFExport rtfExport = new RTFExport();
            rtfExport.OpenAfterExport = false;
            rtfExport.ShowProgress = false;
            rpt.Export(rtfExport, stream);

            RichTextBox rtb = new RichTextBox();
            // CreateControl gives the control, which has no parent form, a handle before it loads
            // and prints the RTF.
            rtb.CreateControl();

            // The export leaves the position at the end, so the stream is rewound before LoadFile.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            rtb.LoadFile(stream, RichTextBoxStreamType.RichText);
            new RichTextBoxPrintHelper(rtb).PrintRTF();
            rtb.Dispose();
        }

        /// <summary>
        /// Reads the SCONFIG row named Logo and puts its BLOBVALUE image into the template's
        /// PictureObject "ptLogo". A missing row, a null or empty blob, or no such object leaves
        /// the report as it is; any exception is shown as a warning and swallowed.
        /// </summary>
        internal static void PutLogo(Report rpt)
        {
            try
            {

                DataRow dr = No1Lib.Sys.Config.Db.GetFirstRow(@"SELECT * FROM SCONFIG WHERE NAME = 'Logo'");
                if (dr!=null && dr["BLOBVALUE"] != DBNull.Value)
                {
                    byte[] data = (byte[]) dr["BLOBVALUE"];
                    if (data.Length > 0)
                    {
                        object logo = rpt.FindObject("ptLogo");
                        if (logo != null && logo is PictureObject)
                        {
                            PictureObject picture = logo as PictureObject;
                            // The stream is not disposed because Image.FromStream needs it for as
                            // long as the image lives.
                            MemoryStream s = new MemoryStream(data);
                            s.Seek(0, System.IO.SeekOrigin.Begin);
                            picture.Image = Image.FromStream(s);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Msg.ShowWarning(exception.Message);
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil; null stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles double quotes so the value can sit inside a "..." identifier, e.g. a"b becomes
        /// a""b; null stays null.
        /// </summary>
        private static string EscapeIdentifier(string value)
        {
            return value == null ? null : value.Replace("\"", "\"\"");
        }

        #region Wrapper function

        /// <summary>
        /// An empty sql gives an empty DataSet named NewDataSet; a missing file throws from
        /// ReadAllBytes before anything is shown. fileName is passed on so the designer page can
        /// save to it.
        /// </summary>
        internal static Report ShowReport(bool showDesigner, string sql, string fileName, string caption,
             Dictionary<string, object> SystemVars, ShowDialogMode mode,
            string PrinterName,  bool returnReportOnly)
        {
            DataSet ds = (sql.Length == 0) ? new DataSet("NewDataSet") : No1Lib.Sys.Config.Db.GetDataset(sql);
            byte[] data = System.IO.File.ReadAllBytes(fileName);
            return ShowReport(showDesigner, ds, data, caption, SystemVars, mode, PrinterName,"","", "",fileName, returnReportOnly);
        }

        /// <summary>
        /// Same as the file overload above, but with a caller-supplied DataSet.
        /// </summary>
        internal static Report ShowReport(bool showDesigner, DataSet ds, string fileName, string caption,
             Dictionary<string, object> SystemVars, ShowDialogMode mode,
            string PrinterName, bool returnReportOnly)
        {
            byte[] data = System.IO.File.ReadAllBytes(fileName);
            return ShowReport(showDesigner, ds, data, caption, SystemVars, mode, PrinterName, "", "", "",fileName, returnReportOnly);
        }

        /// <summary>
        /// The template is the Field column of the TableName row whose ID equals id; fileName is
        /// passed empty so the designer works against that record.
        /// </summary>
        internal static Report ShowReport(bool showDesigner, string sql, string TableName, string Field, string id, string caption,
            Dictionary<string, object> SystemVars, ShowDialogMode mode, 
            string PrinterName, bool returnReportOnly)
        {  
            DataSet ds = (sql.Length == 0) ? new DataSet("NewDataSet") : No1Lib.Sys.Config.Db.GetDataset(sql);
            // For example, Field TEMPLATE, TableName REPORTS and id 7 give SELECT "TEMPLATE" FROM
            // "REPORTS" WHERE ID = '7'.
            object kq = No1Lib.Sys.Config.Db.GetFirstField("SELECT \"" + EscapeIdentifier(Field) + "\" FROM \"" + EscapeIdentifier(TableName) + "\" WHERE ID = '" + EscapeLiteral(id) + "'");
            // No row or a DBNull value gives null data and so a blank report; a value that is not
            // a byte array makes the cast throw.
            byte[] data = (kq == null || kq == DBNull.Value) ? null : (byte[])kq;
            return ShowReport(showDesigner, ds, data, caption, SystemVars, mode, PrinterName,TableName,Field,id, "",returnReportOnly);
        }

        internal static Report ShowReport(bool showDesigner, DataSet ds, string TableName, string Field, string id, string caption,
             Dictionary<string, object> SystemVars, ShowDialogMode mode, 
            string PrinterName, bool returnReportOnly )
        {
            // Same record lookup as the overload above, but with a caller-supplied DataSet.
            object kq = No1Lib.Sys.Config.Db.GetFirstField("SELECT \"" + EscapeIdentifier(Field) + "\" FROM \"" + EscapeIdentifier(TableName) + "\" WHERE ID = '" + EscapeLiteral(id) + "'");
            byte[] data = (kq == null || kq == DBNull.Value) ? null : (byte[])kq;
            return ShowReport(showDesigner, ds, data, caption, SystemVars, mode, PrinterName,TableName,Field,id,"", returnReportOnly);
        }

        #endregion

        /// <summary>
        /// pop up a gridview in a user control to let user selecting what to print
        /// </summary>
        internal static void PrintDataGridView(DataGridView gridview)
        {
            // The cache is created lazily on the first print.
            if (hstPrint == null) hstPrint = new Hashtable();

            No1DataGridPrinter printer = hstPrint[gridview] as No1DataGridPrinter;
            // A dialog that has been disposed, for example after being closed, is replaced by a
            // new one for this grid.
            if (printer == null || printer.IsDisposed)
            {
                printer = new No1DataGridPrinter(gridview);
                hstPrint[gridview] = printer;
            }

            // If the dialog does not return OK, nothing is built.
            if (printer.ShowDialog() == DialogResult.OK)
            {
                string title = printer.Title;

                Report rpt = new Report();
                DataTable table = printer.DataTable;

                // A DataTable can belong to only one DataSet, so its existing DataSet is reused
                // and a new one is made only when it has none.
                DataSet ds = table.DataSet;
                if (ds == null)
                {
                    ds = new DataSet("NewDataset");
                    ds.Tables.Add(table);
                }

                rpt.RegisterData(ds);
                // The source is enabled so the data band below can be bound to it.
                rpt.GetDataSource(table.TableName).Enabled = true;

                ReportPage reportPage = new ReportPage();
                // Page margins are in millimetres; each dialog value is multiplied by 10, so 2
                // becomes 20.
                reportPage.LeftMargin = printer.LeftMargin*10;
                reportPage.TopMargin = printer.TopMargin * 10;
                reportPage.RightMargin = printer.RightMargin * 10;
                reportPage.BottomMargin = printer.BottomMargin * 10;

                rpt.Pages.Add(reportPage);
                if (!printer.Portrait) reportPage.Landscape = true;
                reportPage.CreateUniqueName();

                reportPage.ReportTitle = new ReportTitleBand();
                reportPage.ReportTitle.Height = Units.Centimeters*1.75f;
                reportPage.ReportTitle.CreateUniqueName();

                // With row numbers on, ktStt moves every grid column one cell to the right and
                // widthOfStt reserves 10 mm for the number column.
                int ktStt = printer.PrintSTT ? 1 : 0;
                float widthOfStt = printer.PrintSTT ? 10 : 0;

                // Usable width in millimetres: for example, A4 portrait 210 minus 10 and 10
                // margins minus 10 for row numbers gives 180.
                float width = reportPage.PaperWidth - reportPage.LeftMargin - reportPage.RightMargin-widthOfStt;

                //Add text to report page
                TextObject textObj = new TextObject();
                textObj.Parent = reportPage.ReportTitle;
                textObj.CreateUniqueName();
                // The title spans the usable width and is centred.
                textObj.Bounds = new RectangleF(reportPage.LeftMargin/10, 0, Units.Millimeters*width,
                                                Units.Centimeters*0.75f);
                textObj.Font = new Font("Arial", 16, FontStyle.Bold);
                textObj.Text = title;
                textObj.HorzAlign = HorzAlign.Center;

                DataBand dataBand = new DataBand();
                reportPage.Bands.Add(dataBand);
                dataBand.CanGrow = true;
                dataBand.CreateUniqueName();
                dataBand.DataSource = rpt.GetDataSource(table.TableName);
                dataBand.Height = Units.Centimeters*0.5f;

                PageFooterBand footerBand = new PageFooterBand();
                footerBand.Height = Units.Centimeters*0.5f;
                TextObject companyText = new TextObject();
                companyText.Parent = footerBand;
                companyText.CreateUniqueName();
                // The company name takes the width minus 55 mm and the page text takes the last
                // 37.5 mm; with width 180 they cover 0–125 and 142.5–180.
                companyText.Bounds = new RectangleF(0, 0, Units.Millimeters*(width - 55), Units.Centimeters*0.5f);
                companyText.Font = new Font("Arial", 9, FontStyle.Regular);
                companyText.Text = DbMapping.SystemConfig.CompanyName;

                TextObject pageText = new TextObject();
                pageText.Parent = footerBand;
                pageText.CreateUniqueName();
                pageText.Bounds = new RectangleF(Units.Millimeters*(width - 37.5f), 0, Units.Millimeters*37.5f,
                                                Units.Centimeters*0.5f);
                pageText.Font = new Font("Arial", 9, FontStyle.Italic);
                pageText.Text = "Trang [Page#]/[TotalPages#]";
                pageText.HorzAlign = HorzAlign.Right;

                reportPage.PageFooter = footerBand;

                List<DataGridViewColumn> columns = printer.VisibleColumns;

                // Sums the grid's pixel widths of the visible columns, so each column can get its
                // share of the page below.
                int totalWidth = 0;
                for (int i = 0; i < columns.Count; i++)
                {
                    totalWidth += columns[i].Width;
                }

                //define table objects
                TableObject dataTableObject = new TableObject();
                dataTableObject.RowCount = 1;
                // A single row is enough, because the data band repeats it for each data row.
                dataTableObject.ColumnCount = columns.Count + ktStt;
                dataTableObject.CreateUniqueName();
                dataTableObject.Parent = dataBand;
                dataTableObject.Left = 0;
                dataTableObject.Width = Units.Millimeters * width;


                PageHeaderBand headerBand = new PageHeaderBand();
                reportPage.PageHeader = headerBand;
                headerBand.Height = Units.Millimeters * 5;
                headerBand.CanGrow = true;
                headerBand.CreateUniqueName();

                TableObject headerTableObject = new TableObject();
                headerTableObject.RowCount = 1;
                headerTableObject.ColumnCount = columns.Count + ktStt;
                headerTableObject.CreateUniqueName();
                headerTableObject.Parent = headerBand;

                headerTableObject.Left = dataTableObject.Left;
                // The header table copies the data table's position and size, so the two line up.
                headerTableObject.Height = dataTableObject.Height;
                headerTableObject.Width = dataTableObject.Width;

                if (printer.PrintSTT)
                {
                    // The row-number cell uses the [Row#] expression, which prints each row's
                    // running number; the header gets a matching STT cell.
                    dataTableObject.Columns[0].Width = 40;
                    dataTableObject.Rows[0].AutoSize = true;
                    dataTableObject.Rows[0][0].Border.Lines = BorderLines.All;
                    dataTableObject.Rows[0][0].Border.Color = Color.LightGray;
                    dataTableObject.Rows[0][0].HorzAlign = HorzAlign.Center;
                    dataTableObject.Rows[0][0].Text = "[Row#]";

                    headerTableObject.Columns[0].Width = dataTableObject.Columns[0].Width;
                    headerTableObject.Rows[0][0].Text = "STT";
                    headerTableObject.Rows[0][0].Border.Lines = BorderLines.All;
                    headerTableObject.Rows[0].AutoSize = true;
                    headerTableObject.Rows[0][0].Fill = new GlassFill(Color.Silver, 0.2f, true);
                    headerTableObject.Rows[0][0].Border.Color = Color.LightGray;
                    headerTableObject.Rows[0][0].HorzAlign = HorzAlign.Center;
                    headerTableObject.Rows[0][0].VertAlign = VertAlign.Center;
                    headerTableObject.Rows[0][0].Font = new Font(headerTableObject.Rows[0][0].Font,
                                                           FontStyle.Bold);

                }

                for (int i = 0; i < columns.Count; i++)
                {
                    DataGridViewColumn dc = columns[i];
                   
                    // Page width is split in proportion to grid widths: width 180 with columns of
                    // 100 px and 300 px (total 400) gives 45 mm and 135 mm.
                    float colWidth = dc.Width*width/totalWidth;
                    int colindex = i + ktStt;
                    dataTableObject.Columns[colindex].Width = Units.Millimeters * colWidth;
                    dataTableObject.Rows[0].AutoSize = true;
                    dataTableObject.Rows[0][colindex].Border.Lines = BorderLines.All;
                    dataTableObject.Rows[0][colindex].Border.Color = Color.LightGray;
                    // The cell text is a [Table.Column] expression bound through the column's
                    // DataPropertyName.
                    dataTableObject.Rows[0][colindex].Text = "[" + table.TableName + "." + dc.DataPropertyName + "]";

                    // The header cell takes the data cell's width, so the headings stay above
                    // their columns.
                    headerTableObject.Columns[colindex].Width = dataTableObject.Columns[colindex].Width;
                    headerTableObject.Rows[0][colindex].Text = dc.HeaderText;
                    headerTableObject.Rows[0][colindex].Border.Lines = BorderLines.All;
                    headerTableObject.Rows[0].AutoSize = true;
                    headerTableObject.Rows[0][colindex].Fill = new GlassFill(Color.Silver, 0.2f, true);
                    headerTableObject.Rows[0][colindex].Border.Color = Color.LightGray;
                    headerTableObject.Rows[0][colindex].HorzAlign = HorzAlign.Center;
                    headerTableObject.Rows[0][colindex].VertAlign = VertAlign.Center;
                    headerTableObject.Rows[0][colindex].Font = new Font(headerTableObject.Rows[0][colindex].Font,
                                                           FontStyle.Bold);



                }

                // The viewer is not modal: Show returns at once, and BringToFront raises the
                // window.
                ReportViewer viewer = new ReportViewer(rpt);
                viewer.Show();
                viewer.BringToFront();


            }


        }
    }
}
