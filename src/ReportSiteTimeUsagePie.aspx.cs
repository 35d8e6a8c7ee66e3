/*
 * Builds a per-site Crystal pie report of average loading time and shows it in
 * CrystalReportViewer2, keeping the document under Session["siteTimeUseReport"]. The request's
 * Mode parameter decides the variant in three places: the page title, the .rpt file and the flag
 * sent to SP_GetSiteTimeUsage. Mode "1" chooses the minimum-time variant, and any other value
 * chooses the maximum-time variant. CreateReport collapses the procedure's rows to one row per
 * site, with the average time, before handing them to the report. Page_Load seeds the defaults on
 * the first request and rebinds the stored document on every request.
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
    public partial class ReportSiteTimeUsagePie : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults are written only on the first request, so postbacks keep whatever filter
            // values are already in session.
            if (!IsPostBack)
            {
                InitFilterData();
            }

            if (Session["siteTimeUseReport"] != null)
                ReloadReport();
        }

        /// <summary>
        /// Closes any earlier document, resets the filter keys to "all" and today, and sets the
        /// page title from Mode.
        /// </summary>
        private void InitFilterData()
        {
            (Session["siteTimeUseReport"] as CrystalDecisions.CrystalReports.Engine.ReportDocument)?.Close();
            Session["siteTimeUseReport"] = null;
            CultureInfo culture = CultureInfo.GetCultureInfo("En-Gb");
            Session["AllLicense"] = true;
            Session["AllAgent"] = true;
            Session["AllSites"] = true;
            Session["ReportFormat"] = "0";
            Session["UseAllDay"] = true;
            // The date is written with en-GB formatting so that the en-GB parse in CreateReport
            // reads it back as the same day.
            Session["StartDate"] = DateTime.Today.ToString(culture);
            Session["EndDate"] = DateTime.Today.ToString(culture);
            Session["AllCarTyp"] = true;
            lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", 0);
            lblRecordCount.Visible = false;
            // Mode "1" selects the minimum-time title, and any other value selects the
            // maximum-time title.
            if (this.Page.Request.Params["Mode"].Equals("1"))
            {
                lblReportName.Text = "3.5.1 รายงานการเปรียบเทียบรถขนส่งสินค้า  ใช้เวลาในการเข้ารับสินค้าน้อยสุด";
            }
            else
            {
                lblReportName.Text = "3.5.2 รายงานการเปรียบเทียบรถขนส่งสินค้า  ใช้เวลาในการเข้ารับสินค้ามากสุด";
            }
            // The update panel is refreshed so the new title is re-rendered.
            this.UpdatePanel2.Update();
        }

        /// <summary>
        /// Builds a new report from the session filters and Mode, and replaces the stored one.
        /// </summary>
        private void CreateReport()
        {
            CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = null;
            try
            {
                (Session["siteTimeUseReport"] as CrystalDecisions.CrystalReports.Engine.ReportDocument)?.Close();
                Session["siteTimeUseReport"] = null;
                rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                // This is the same Mode test as the title and the procedure flag, so all three
                // must stay in agreement.
                if (this.Page.Request.Params["Mode"].Equals("1"))
                {
                    rpt.Load(Server.MapPath("~/Report/SiteMinTimeUseReport.rpt"));
                }
                else
                {
                    rpt.Load(Server.MapPath("~/Report/SiteMaxTimeUseReport.rpt"));
                }
                DataSet dataSet = new DataSet();
                CultureInfo culture = CultureInfo.GetCultureInfo("En-Gb");
                DateTime? startDate = null;
                DateTime? endDate = null;
                string siteFilter = null;
                // When no sites are chosen, siteFilter stays null, and an empty string is sent to
                // the procedure instead.
                if (Session["SelectSites"] != null)
                {
                    siteFilter = Session["SelectSites"].ToString();
                }
                // A missing or unparsable date falls back to today.
                try { startDate = DateTime.Parse(Session["StartDate"].ToString(), culture); }
                catch { startDate = DateTime.Today; }
                try { endDate = DateTime.Parse(Session["EndDate"].ToString(), culture); }
                catch { endDate = DateTime.Today; }

                var reportTop = 0; // every row
                MUser user = HttpContext.Current.Session["user_authen"] as MUser;
                var userId = user?.Id ?? 0;
                // Mode "1" sends 'Y', and anything else sends 'N'.
                char ascFlag = this.Page.Request.Params["Mode"].Equals("1") ? 'Y' : 'N';
                // The carrier and vehicle filters are passed empty here, so the dates, the chosen
                // sites, the mode and the user id narrow the rows.
                var itemsRaw = MDataContext.Instance.SP_GetSiteTimeUsage(startDate, endDate
                    , "", "", siteFilter ?? "", "", ""
                    , ascFlag
                    , reportTop
                    , userId
                    );


                // Rows are grouped by Site_Code, and each group becomes one output row.
                // TimeUsageSec is averaged over the group's non-null values and becomes 0 when all
                // of them are null. Every other field is copied from the group's first row. For
                // example, times of 120, 180 and null average to 150.
                var grouped = itemsRaw.GroupBy(b => b.Site_Code);
                var items = new List<SP_GetSiteTimeUsageResult>();

                foreach (var group in grouped)
                {
                    // Groups are never empty, so f is always a real row.
                    var f = group.FirstOrDefault();
                    items.Add(new SP_GetSiteTimeUsageResult
                    {
                        Cartyp_Name = f.Cartyp_Name,
                        TimeUsageSec = group.Average(b => b.TimeUsageSec).GetValueOrDefault(),
                        Site_Code = f.Site_Code,
                        CarType = f.CarType,
                        EntryDate = f.EntryDate,
                        FullLicense = f.FullLicense,
                        LicenseNumber = f.LicenseNumber,
                        Party_Id = f.Party_Id,
                        Party_Name = f.Party_Name,
                        Party_Type = f.Party_Type,
                        Party_Type_Name = f.Party_Type_Name,
                        Site_Name = f.Site_Name
                    });
                }


                // The table, and so the count shown below, holds one row per site rather than one
                // per procedure row.
                dataSet.Tables.Add(MDataContext.Instance.LINQToDataTable(items.AsEnumerable(), "SP_GetSiteTimeUsage"));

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



                // The parameter names must match those defined in whichever .rpt file was loaded
                // above.
                rpt.SetDataSource(dataSet.Tables[0]);
                rpt.SetParameterValue("reportBeginDate", startDate);
                rpt.SetParameterValue("reportEndDate", endDate);


                string filterString = GetFilterString();
                rpt.SetParameterValue("ReportFilter", filterString);
                // The document is stored only once it is complete, so a later Page_Load never
                // rebinds a partial report.
                Session["siteTimeUseReport"] = rpt;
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
            this.CrystalReportViewer2.ReportSource = Session["siteTimeUseReport"] as CrystalDecisions.CrystalReports.Engine.ReportDocument;
            this.UpdatePanel6.Update();
            this.CrystalReportViewer2.DataBind();
            this.CrystalReportViewer2.ShowFirstPage();

        }

        /// <summary>
        /// Builds the ReportFilter text, and returns it empty when ShowReportFilter is off. Any
        /// exception is swallowed, and the lines appended before it are returned.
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
                    // replaced by the session dates when they parse.
                    DateTime tempStartDate = MDataContext.Instance.TransactionRaws.Min(b => b.EntryDate);
                    DateTime tempLastDate = MDataContext.Instance.TransactionRaws.Max(b => b.EntryDate);
                    try { tempStartDate = DateTime.Parse(Session["StartDate"].ToString(), culture); }
                    catch { }
                    try { tempLastDate = DateTime.Parse(Session["EndDate"].ToString(), culture); }
                    catch { }

                    // This report prints dates with slashes, so 5 March 2024 shows as 05/03/2024.
                    result.AppendLine(string.Format("ช่วงเวลา : {0}", string.Format("ตั้งแต่วันที่ {0:dd/MM/yyyy} ถึงวันที่ {1:dd/MM/yyyy}", tempStartDate, tempLastDate)));
                    // The site line depends on whether SelectSites has a value, not on AllSites.
                    // An empty or missing selection prints the all-sites text.
                    result.AppendLine(string.Format("บริษัท/คลังสินค้า  : {0}", Session["SelectSites"] != null && Session["SelectSites"].ToString() != "" ? Session["SelectSites"].ToString() : "ทั้งหมด"));

                }


            }
            catch
            {

            }

            return result.ToString();
        }

    }
}
