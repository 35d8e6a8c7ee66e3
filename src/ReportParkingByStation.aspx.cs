/*
 * Builds the parking-by-station Crystal report from SP_GetParkingByStation and shows it in
 * CrystalReportViewer2, keeping the document under Session["Parking_By_StationReport"]. Page_Load
 * seeds the filter defaults on the first request and rebinds the stored document on every request.
 * The create button runs CreateReport, which loads the .rpt file, queries with the session
 * filters, sets the data source and parameters, and stores the document. Unlike the vehicle-type
 * count report, a site selection is not required here, and the site filter has its own AllSites
 * flag.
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
    public partial class ReportParkingByStation : System.Web.UI.Page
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
            if (Session["Parking_By_StationReport"] != null)
                ReloadReport();
        }

        /// <summary>
        /// Closes any earlier document before dropping it, then resets to all agents, all sites and
        /// today for both dates.
        /// </summary>
        private void InitFilterData()
        {
            (Session["Parking_By_StationReport"] as CrystalDecisions.CrystalReports.Engine.ReportDocument)?.Close();
            Session["Parking_By_StationReport"] = null;
            CultureInfo culture = CultureInfo.GetCultureInfo("En-Gb");
            Session["AllAgent"] = true;
            Session["AllSites"] = true;
            // The date is written with en-GB formatting so that the en-GB parse in CreateReport
            // reads it back as the same day.
            Session["StartDate"] = DateTime.Today.ToString(culture);
            Session["EndDate"] = DateTime.Today.ToString(culture);
            lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", 0);
            lblRecordCount.Visible = false;
        }

        /// <summary>
        /// Builds a new report from the session filters and replaces the stored one.
        /// </summary>
        private void CreateReport()
        {
            CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = null;
            try
            {
                (Session["Parking_By_StationReport"] as CrystalDecisions.CrystalReports.Engine.ReportDocument)?.Close();
                Session["Parking_By_StationReport"] = null;
                rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                rpt.Load(Server.MapPath("~/Report/ReportParkingByStation.rpt"));
                DataSet dataSet = new DataSet();
                CultureInfo culture = CultureInfo.GetCultureInfo("En-Gb");
                DateTime? startDate = null;
                DateTime? endDate = null;
                string agentFilter = null;
                string siteFilter = null;
                // A missing session value becomes an empty string. An empty site filter is still
                // sent, because no site is required here.
                agentFilter = Session["SeleceAgent"] != null ? Session["SeleceAgent"].ToString() : "";
                siteFilter = Session["SelectSites"] != null ? Session["SelectSites"].ToString() : "";
                // A missing or unparsable date falls back to today.
                try { startDate = DateTime.Parse(Session["StartDate"].ToString(), culture); }
                catch { startDate = DateTime.Today; }
                try { endDate = DateTime.Parse(Session["EndDate"].ToString(), culture); }
                catch { endDate = DateTime.Today; }

                MUser user = HttpContext.Current.Session["user_authen"] as MUser;
                // With no signed-in user the id passed is 0. The agent filter and site filter fill
                // the fourth and fifth arguments, and the other text arguments are empty.
                var itemsRaw = MDataContext.Instance.SP_GetParkingByStation(startDate, endDate, "", agentFilter, siteFilter, "", "", user?.Id ?? 0);


                // The rows are turned into a DataTable named after the procedure, which becomes
                // the report's data source.
                dataSet.Tables.Add(MDataContext.Instance.LINQToDataTable(itemsRaw.AsEnumerable(), "SP_GetParkingByStation"));

                lblRecordCount.Visible = true;

                // When no rows come back, the viewer is rebound to the already-cleared key and the
                // unused document is closed.
                if (dataSet.Tables[0].Rows.Count <= 0)
                {
                    lblRecordCount.Text = "ไม่พบข้อมูลสำหรับออกรายงานกรุณาตรวจสอบเงื่อนไขการออกรายงาน";
                    lblRecordCount.ForeColor = System.Drawing.Color.Red;
                    ReloadReport();
                    rpt.Close();
                    return;
                }
                else
                {
                    lblRecordCount.ForeColor = System.Drawing.Color.Blue;
                    lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", dataSet.Tables[0].Rows.Count);
                }



                // The parameter names must match those defined in ReportParkingByStation.rpt.
                rpt.SetDataSource(dataSet.Tables[0]);
                rpt.SetParameterValue("reportBeginDate", startDate);
                rpt.SetParameterValue("reportEndDate", endDate);


                string filterString = GetFilterString();
                rpt.SetParameterValue("ReportFilter", filterString);
                // The document is stored only once it is complete, so a later Page_Load never
                // rebinds a partial report.
                Session["Parking_By_StationReport"] = rpt;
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

            // Besides the source, this sets the viewer options on every bind, so settings from the
            // markup are overridden here.
            this.CrystalReportViewer2.ReportSource = Session["Parking_By_StationReport"] as CrystalDecisions.CrystalReports.Engine.ReportDocument;
            this.CrystalReportViewer2.AutoDataBind = true;
            this.CrystalReportViewer2.BestFitPage = true;
            this.CrystalReportViewer2.Enabled = true;
            this.UpdatePanel6.Update();
            this.CrystalReportViewer2.DataBind();
            this.CrystalReportViewer2.ShowFirstPage();

        }

        /// <summary>
        /// Builds the ReportFilter text. Any exception is swallowed, and the lines appended before
        /// it are returned.
        /// </summary>
        private string GetFilterString()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                if (Properties.Settings.Default.ShowReportFilter)
                {
                    CultureInfo culture = CultureInfo.GetCultureInfo("En-Gb");
                    
                    
                    // The TransactionRaws date range is a fallback and costs two queries. It is
                    // replaced by the session dates when they parse, and the dates print as
                    // ddMMyyyy.
                    DateTime tempStartDate = MDataContext.Instance.TransactionRaws.Min(b => b.EntryDate);
                    DateTime tempLastDate = MDataContext.Instance.TransactionRaws.Max(b => b.EntryDate);
                    try { tempStartDate = DateTime.Parse(Session["StartDate"].ToString(), culture); }
                    catch { }
                    try { tempLastDate = DateTime.Parse(Session["EndDate"].ToString(), culture); }
                    catch { }
                    result.AppendLine(string.Format("ช่วงเวลา : {0}", string.Format("ตั้งแต่วันที่ {0:ddMMyyyy} ถึงวันที่ {1:ddMMyyyy}", tempStartDate, tempLastDate)));
                    

                }
                // These two lines sit outside the ShowReportFilter setting check, so they are
                // appended even when the date line is turned off. If AllAgent is false while
                // SeleceAgent is null, ToString throws here and the rest of the summary is lost.
                result.AppendLine(string.Format("บริษัทขนส่ง : {0}", (this.Session["AllAgent"].Equals(true)) ? "ทั้งหมด" : this.Session["SeleceAgent"].ToString()));
                // The site line follows the AllSites flag and prints the SelectSites string
                // otherwise.
                result.AppendLine(string.Format("บริษัท/คลังสินค้า  : {0}", (this.Session["AllSites"].Equals(true)) ? "ทั้งหมด" : this.Session["SelectSites"].ToString()));


            }
            catch
            {

            }

            return result.ToString();
        }

    }
}
