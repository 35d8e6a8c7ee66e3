/*
 * Builds a Crystal Reports view of time-usage rows per party type, filtered by a date range and by
 * agent and site selections kept in session keys. InitFilterData resets the keys on the first
 * request. The button's CreateReport loads ParyTypTimeAvg.rpt, fills it from
 * SP_GetPartyTypTimeUsage through a DataTable and sets StartDate, EndDate and ReportFilter. The
 * open ReportDocument stays under PartyTimeUserReport, which Page_Load rebinds on each later
 * request.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Collections.Generic;
using System.Text;

using System.Data.Linq;
using System.Globalization;
using System.Data.SqlTypes;

using SYDAVANData;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using EllaBex.Properties;


namespace EllaBex
{
    public class ReportPartyTypTimeUsage : System.Web.UI.Page
    {
        protected UpdatePanel UpdatePanel2;
        protected Label lblReportName;
        protected UpdatePanel UpdatePanel6;
        protected Label lblRecordCount;
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer2;
        protected UpdatePanel UpdatePanel1;
        protected UpdatePanel UpdatePanel5;
        protected Button btn_CreateReport;

        /// <summary>
        /// Resetting filters on the first request runs before the check, so the check finds nothing
        /// then. On postbacks the stored report is bound first, and a button click then replaces
        /// it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitFilterData();
            }

            if (Session["PartyTimeUserReport"] != null)
            {
                ReloadReport();
            }
        }

        /// <summary>
        /// The old document is closed before its key is cleared; clearing alone would leave it
        /// open. The count label is reset to zero but its visibility is left unchanged.
        /// </summary>
        private void InitFilterData()
        {
            (Session["PartyTimeUserReport"] as ReportDocument)?.Close();
            Session["PartyTimeUserReport"] = null;
         
            CultureInfo cul = CultureInfo.GetCultureInfo("En-Gb");
            Session["AllAgent"] = true;
            Session["AllSites"] = true;
            // Stored as En-GB text, day before month, and parsed back with the same culture in
            // CreateReport and GetFilterString.
            Session["StartDate"] = DateTime.Today.ToString(cul);
            Session["EndDate"] = DateTime.Today.ToString(cul);
            lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", 0);
        }

        private void CreateReport()
        {
            // Declared outside the try so the catch can close a document that failed partway
            // through setup.
            ReportDocument rpt = null;
            try
            {
                (Session["PartyTimeUserReport"] as ReportDocument)?.Close();
                Session["PartyTimeUserReport"] = null;
                rpt = new ReportDocument();

                rpt.Load(Server.MapPath("~/Report/ParyTypTimeAvg.rpt"));

                CultureInfo cul = CultureInfo.GetCultureInfo("En-Gb");
                DateTime? dateStart = null;
                DateTime? dateEnd = null;

                string party = null;
                string branch = null;

                // Missing agent or site keys become empty strings passed to the data call. The
                // All... flags only affect the filter text.
                party = Session["SeleceAgent"] != null ? Session["SeleceAgent"].ToString() : "";
                branch = Session["SelectSites"] != null ? Session["SelectSites"].ToString() : "";

                // A missing or malformed StartDate falls back to today, including the
                // NullReferenceException from ToString on a null key.
                try
                {
                    dateStart = DateTime.Parse(Session["StartDate"].ToString(), cul);
                }
                catch
                {
                    dateStart = DateTime.Today;
                }

                try
                {
                    dateEnd = DateTime.Parse(Session["EndDate"].ToString(), cul);
                }
                catch
                {
                    dateEnd = DateTime.Today;
                }

                MUser user = HttpContext.Current.Session["user_authen"] as MUser;

                // No session user means id 0.
                var source =MDataContext.Instance.SP_GetPartyTypTimeUsage(dateStart, dateEnd,party, branch, (user != null ? user.Id : 0));
                // The DataTable built here is what SetDataSource binds to the layout.
                var dt = MDataContext.Instance.LINQToDataTable(source.AsEnumerable(), "SP_GetPartyTypTimeUsage");

                lblRecordCount.Visible = true;
                // With no rows the session key is already null, so ReloadReport empties the
                // viewer. The unused document is closed.
                if (dt.Rows.Count <= 0)
                {
                    lblRecordCount.Text = "ไม่พบข้อมูลสำหรับออกรายงาน" +
                        "กรุณาตรวจสอบเงื่อนไขการออกรายงาน";
                    lblRecordCount.ForeColor = System.Drawing.Color.Red;
                    ReloadReport();

                    rpt.Close();
                    return;
                }

                lblRecordCount.ForeColor = System.Drawing.Color.Blue;
                lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", dt.Rows.Count);

                rpt.SetDataSource(dt);
                // These parameter names must match the parameters in ParyTypTimeAvg.rpt.
                rpt.SetParameterValue("StartDate", dateStart);
                rpt.SetParameterValue("EndDate", dateEnd);

                string filter = GetFilterString();
                rpt.SetParameterValue("ReportFilter", filter);

                // The session now owns the open document until the next InitFilterData or
                // CreateReport closes it.
                Session["PartyTimeUserReport"] = rpt;
                ReloadReport();
            }
            catch (Exception e)
            {
                // Errors close the partial document and reach HttpErrorPage through
                // Session["ERR"].
                rpt?.Close();
                Session["ERR"] = e;
                Response.Redirect("HttpErrorPage.aspx");
            }
        }

        protected void btn_CreateReport_Click(object sender, EventArgs e)
        {
            CreateReport();
        }

        /// <summary>
        /// A null session value empties the viewer. UpdatePanel6.Update re-renders it on partial
        /// postbacks, and ShowFirstPage resets it to page one.
        /// </summary>
        private void ReloadReport()
        {

            CrystalReportViewer2.ReportSource = Session["PartyTimeUserReport"] as ReportDocument;
            UpdatePanel6.Update();
            CrystalReportViewer2.DataBind();
            CrystalReportViewer2.ShowFirstPage();
        }

        /// <summary>
        /// The text returned here becomes the ReportFilter parameter.
        /// </summary>
        private string GetFilterString()
        {
            StringBuilder filter = new StringBuilder();
            try
            {
                if (Settings.Default.ShowReportFilter)
                {
                    CultureInfo cul = CultureInfo.GetCultureInfo("En-Gb");

                    // The date line defaults to the full range of TransactionRaws.EntryDate and
                    // uses the session dates only when they parse.
                    DateTime startDate = MDataContext.Instance.TransactionRaws.Min(b => b.EntryDate);
                    DateTime endDate = MDataContext.Instance.TransactionRaws.Max(b => b.EntryDate);

                    try
                    {
                        startDate = DateTime.Parse(Session["StartDate"].ToString(), cul);
                    }
                    catch { }
                    try
                    {
                        endDate = DateTime.Parse(Session["EndDate"].ToString(), cul);
                    }
                    catch { }

                    filter.AppendLine(string.Format("ช่วงเวลา : {0}",
                        string.Format("ตั้งแต่วันที่ {0:ddMMyyyy} ถึงวันที่ {1:ddMMyyyy}", startDate, endDate)));

                }

                // Each line prints fixed "all" wording when its All... flag is true, otherwise the
                // raw Select... string.
                filter.AppendLine(string.Format("ประเภทลูกค้า : {0}",
                         Session["AllAgent"].Equals(true) ? "ทั้งหมด" : Session["SeleceAgent"].ToString()));

                filter.AppendLine(string.Format("บริษัท/คลังสินค้า  : {0}",
                         Session["AllSites"].Equals(true) ? "ทั้งหมด" : Session["SelectSites"].ToString()));

            }
            catch { }

            // An exception in any line stops the appending, and whatever was built before it is
            // returned.
            return filter.ToString();
        }
    }

}
