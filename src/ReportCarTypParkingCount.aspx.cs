/*
 * Builds a Crystal Reports parking-count report from the SP_GetParkingLog results and shows it in
 * CrystalReportViewer2. On the first request Page_Load writes default filters to session. The
 * create button runs CreateReport, which reads those filters, queries, fills a DataSet, sets the
 * report parameters and stores the loaded ReportDocument under Session["park_count_Document"].
 * ReloadReport binds whatever document is under that key, so each later request shows the last
 * report again. An older document is closed before its key is cleared, and a new one that ends in
 * an empty result or an error is closed instead of stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EllaBex.MasterData;
using SYDAVANData;
using System.Data.OleDb;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Data;
using System.Text;
using CrystalDecisions.CrystalReports.ViewerObjectModel;
using System.Globalization;

namespace EllaBex
{
    public partial class ReportCarTypParkingCount : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults are written only on the first request, so postbacks keep whatever filter
            // values are already in session.
            if (!IsPostBack)
            {
                InitFilterData();
            }

            // Rebinding here on every request keeps the last generated report in the viewer across
            // postbacks.
            if (Session["park_count_Document"] != null)
                ReloadReport();
        }

        /// <summary>
        /// Closes any earlier document before dropping it, then resets the filters to all agents,
        /// all vehicle types and today for both dates.
        /// </summary>
        private void InitFilterData()
        {
            (Session["park_count_Document"] as CrystalDecisions.CrystalReports.Engine.ReportDocument)?.Close();
            Session["park_count_Document"] = null;
            CultureInfo culture = CultureInfo.GetCultureInfo("En-Gb");
            Session["AllAgent"] = true;
            Session["ReportFormat"] = "0";
            // The date is written with en-GB formatting so that the en-GB parse in CreateReport
            // and GetFilterString reads it back as the same day.
            Session["StartDate"] = DateTime.Today.ToString(culture);
            Session["EndDate"] = DateTime.Today.ToString(culture);
            Session["AllCarTyp"] = true;
            lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", 0);
            lblRecordCount.Visible = false;
        }

        /// <summary>
        /// Builds a new report from the current session filters and replaces the stored one.
        /// </summary>
        private void CreateReport()
        {
            CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = null;
            try
            {
                (Session["park_count_Document"] as CrystalDecisions.CrystalReports.Engine.ReportDocument)?.Close();
                Session["park_count_Document"] = null;
                rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                rpt.Load(Server.MapPath("~/Report/CarTypParkingCountReportV2.rpt"));
                DataSet dataSet = new DataSet();
                CultureInfo culture = CultureInfo.GetCultureInfo("En-Gb");
                DateTime? startDate = null;
                DateTime? endDate = null;
                string agentFilter = null;
                string CarTypFilter = null;
                string siteFilter = null;
                // A missing session value becomes an empty string, and that string is what the
                // procedure receives.
                CarTypFilter = Session["SelectCarTyp"] != null ? Session["SelectCarTyp"].ToString() : "";
                agentFilter = Session["SeleceAgent"] != null ? Session["SeleceAgent"].ToString() : "";
                siteFilter = Session["SelectSites"] != null ? Session["SelectSites"].ToString() : "";
                // A site is required. The old key is already cleared at this point, so
                // ReloadReport empties the viewer next to the red message, and the new document is
                // closed because it will not be stored.
                if (string.IsNullOrEmpty(siteFilter))
                {
                    lblRecordCount.Text = "กรุณาระบุบริษัท/คลังสินค้า ที่ต้องการดูข้อมูล";
                    lblRecordCount.ForeColor = System.Drawing.Color.Red;
                    lblRecordCount.Visible = true;
                    ReloadReport();
                    rpt.Close();
                    return;
                }
                if (!Session["AllCarTyp"].Equals(true))//ถ้า filter ประเภทรถ ไม่ใช่ ทั้งหมด
                {
                    var SelectCarTypArr = CarTypFilter.Split(',').Distinct();
                    var FilterSelectCarTypArr = MDataContext.Instance.GetCarTyps().Where(t => SelectCarTypArr.Contains(t.Id.ToString()));
                    string.Join(",", FilterSelectCarTypArr.Select(t => t.Name).ToArray());
                }
                // A missing or unparsable date falls back to today instead of failing the report.
                try { startDate = DateTime.Parse(Session["StartDate"].ToString(), culture); }
                catch { startDate = DateTime.Today; }
                try { endDate = DateTime.Parse(Session["EndDate"].ToString(), culture); }
                catch { endDate = DateTime.Today; }
        
                MUser user = HttpContext.Current.Session["user_authen"] as MUser;
                // With no signed-in user the id passed is 0. The agent, vehicle-type and site
                // filters go in as the raw session strings.
                var itemsRaw = MDataContext.Instance.SP_GetParkingLog(startDate, endDate, null, "", siteFilter, CarTypFilter, agentFilter, user?.Id ?? 0, "");

                // The rows are turned into a DataTable named after the procedure, and the report
                // is given that table as its data source.
                dataSet.Tables.Add(MDataContext.Instance.LINQToDataTable(itemsRaw.AsEnumerable(), "SP_GetParkingLog"));

                lblRecordCount.Visible = true;

                // When no rows come back, the red message is shown, the viewer is rebound to the
                // now-empty key and the unused document is closed.
                if (dataSet.Tables[0].Rows.Count <= 0)
                {
                    lblRecordCount.Text = "ไม่พบข้อมูลสำหรับออกรายงานกรุณาตรวจสอบเงื่อนไขการออกรายงาน";
                    lblRecordCount.ForeColor = System.Drawing.Color.Red;
                    lblRecordCount.Visible = true;
                    ReloadReport();
                    rpt.Close();
                    return;
                }
                else
                {
                    lblRecordCount.ForeColor = System.Drawing.Color.Blue;
                    lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", dataSet.Tables[0].Rows.Count);
                }



                // The parameter names must match the parameters defined in the .rpt file.
                rpt.SetDataSource(dataSet.Tables[0]);
                rpt.SetParameterValue("reportBeginDate", startDate);
                rpt.SetParameterValue("reportEndDate", endDate);


                string filterString = GetFilterString();
                rpt.SetParameterValue("ReportFilter", filterString);
                // The document is stored only after it is fully prepared, so a later Page_Load
                // never rebinds a half-built report.
                Session["park_count_Document"] = rpt;
                ReloadReport();

            }
            catch (Exception ex)
            {
                // Closes the partly built document and keeps the exception for HttpErrorPage.aspx
                // to read.
                rpt?.Close();
                Session["ERR"] = ex;
                Response.Redirect("HttpErrorPage.aspx");
            }

        }

        protected void btn_CreateReport_Click(object sender, EventArgs e)
        {
            CreateReport();
        }

        private void ReloadReport()
        {

            // A null key gives a null source, which clears the viewer.
            this.CrystalReportViewer2.ReportSource = Session["park_count_Document"] as CrystalDecisions.CrystalReports.Engine.ReportDocument;
            this.UpdatePanel6.Update();
            this.UpdatePanel2.Update();
            this.CrystalReportViewer2.DataBind();
            this.CrystalReportViewer2.ShowFirstPage();

        }

        /// <summary>
        /// Builds the multi-line text for the ReportFilter parameter. The text is empty when
        /// ShowReportFilter is off. Any exception is swallowed, and the lines appended before it
        /// are returned.
        /// </summary>
        private string GetFilterString()
        {
            StringBuilder result = new StringBuilder();
            try
            {

                if (Properties.Settings.Default.ShowReportFilter)
                {
                    CultureInfo culture = CultureInfo.GetCultureInfo("En-Gb");
                    // The earliest and latest EntryDate in TransactionRaws are fallbacks, each
                    // found with its own query. They are replaced by the session dates when those
                    // parse. With ddMMyyyy, 5 March 2024 prints as 05032024.
                    DateTime tempStartDate = MDataContext.Instance.TransactionRaws.Min(b => b.EntryDate);
                    DateTime tempLastDate = MDataContext.Instance.TransactionRaws.Max(b => b.EntryDate);
                    try { tempStartDate = DateTime.Parse(Session["StartDate"].ToString(), culture); }
                    catch { }
                    try { tempLastDate = DateTime.Parse(Session["EndDate"].ToString(), culture); }
                    catch { }

                    result.AppendLine(string.Format("ช่วงเวลา : {0}", string.Format("ตั้งแต่วันที่ {0:ddMMyyyy} ถึงวันที่ {1:ddMMyyyy}", tempStartDate, tempLastDate)));
                    // When a list is not set to "all", it is printed exactly as stored in session.
                    // The site line can call ToString directly because CreateReport has already
                    // required a site.
                    result.AppendLine(string.Format("ประเภทลูกค้า : {0}", (this.Session["AllAgent"].Equals(true)) ? "ทั้งหมด" : this.Session["SeleceAgent"].ToString())); 
                    result.AppendLine(string.Format("ประเภทรถ : {0}", (this.Session["AllCarTyp"].Equals(true)) ? "ทั้งหมด" : this.Session["SelectCarTyp"].ToString()));
                    result.AppendLine(string.Format("บริษัท/คลังสินค้า  : {0}", this.Session["SelectSites"].ToString()));

                }


            }
            catch
            {

            }

            return result.ToString();
        }

    }
}
