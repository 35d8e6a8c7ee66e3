/*
 * Builds a Crystal Reports view of parking log rows, filtered by a date range, the txtCarLicens
 * text and site, agent and car-type selections. The filter state lives in session keys: dates as
 * En-GB text, All... flags and Select... values. InitFilterData resets these keys on the first
 * request, and CreateReport reads them when the button is clicked. CreateReport loads the .rpt,
 * fills it from SP_GetParkingLog through a DataTable, sets date and filter-text parameters and
 * keeps the open ReportDocument under InOutByPartyReport. Page_Load rebinds that document on each
 * later request so the viewer keeps showing it.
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
using System.Collections;

using System.Data.Linq;
using System.Globalization;
using System.Data.SqlTypes;

using SYDAVANData;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using EllaBex.Properties;

namespace EllaBex
{
    public class ReportCarInOutByPartyTyp : System.Web.UI.Page
    {
        protected Label lblReportName;
        protected UpdatePanel UpdatePanel6;
        protected Label lblRecordCount;
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer2;
        protected UpdatePanel UpdatePanel1;
        protected TextBox txtCarLicens;
        protected UpdatePanel UpdatePanel5;
        protected Button btn_CreateReport;

        /// <summary>
        /// On the first request the filters are reset before the check below, so a report left over
        /// from an earlier visit is never shown. On postbacks the stored report is bound before the
        /// click handler runs, and CreateReport then closes and replaces it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitFilterData();
            }

            if (Session["InOutByPartyReport"] != null)
            {
                ReloadReport();
            }
        }

        /// <summary>
        /// Close is called before the key is cleared, because clearing the reference alone would
        /// leave the old document open.
        /// </summary>
        private void InitFilterData()
        {
            (Session["InOutByPartyReport"] as ReportDocument)?.Close();
            Session["InOutByPartyReport"] = null;
         
            CultureInfo cul = CultureInfo.GetCultureInfo("En-Gb");
            Session["AllLicense"] = true;
            Session["AllAgent"] = true;
            Session["AllSites"] = true;
            // Dates are stored as En-GB text, day before month. CreateReport and GetFilterString
            // parse them back with the same culture; a different culture could swap day and month.
            Session["StartDate"] = DateTime.Today.ToString(cul);
            Session["EndDate"] = DateTime.Today.ToString(cul);
            // With every All... flag true, GetFilterString prints its fixed "all" wording instead
            // of reading the Select... keys.
            Session["AllCarTyp"] = true;


            txtCarLicens.Text = string.Empty;
            lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", 0);
            lblRecordCount.Visible = false;
        }

        private void CreateReport()
        {
            // rpt is declared outside the try so the catch can close a half-built document. The
            // previous session document is closed first because this one replaces it.
            ReportDocument rpt = null;
            try
            {
                (Session["InOutByPartyReport"] as ReportDocument)?.Close();
                Session["InOutByPartyReport"] = null;
                rpt = new ReportDocument();

                rpt.Load(Server.MapPath("~/Report/ReportCarInOutByPartyTypV2.rpt"));

                CultureInfo cul = CultureInfo.GetCultureInfo("En-Gb");
                DateTime? selectStartDate = null;
                DateTime? selectEndDate = null;
                string selectCarLicens = null;
                string reportCarTyp = null;
                string reportAgent = null;
                string reportBranch = null;

                selectCarLicens = txtCarLicens.Text;
                // Missing selections become empty strings and go straight to the data call. The
                // All... flags are not consulted here, only in the filter text.
                reportCarTyp = Session["SelectCarTyp"] != null ? Session["SelectCarTyp"].ToString() : "";
                reportAgent = Session["SeleceAgent"] != null ? Session["SeleceAgent"].ToString() : "";
                reportBranch = Session["SelectSites"] != null ? Session["SelectSites"].ToString() : "";

                if (!Session["AllCarTyp"].Equals(true))
                {
                    IEnumerable<string> carIds = reportCarTyp.Split(',').Distinct();

                    List<string> carSelectName = (from t in MDataContext.Instance.GetCarTyps().Where(t => carIds.Contains(t.Id.ToString()))
                                                  select t.Name).ToList();

                }

                // Any failure falls back to today, including a missing StartDate key whose
                // ToString throws. So the data call always gets a date.
                try
                {
                    selectStartDate = DateTime.Parse(Session["StartDate"].ToString(), cul);
                }
                catch
                {
                    selectStartDate = DateTime.Today;
                }

                try
                {
                    selectEndDate = DateTime.Parse(Session["EndDate"].ToString(), cul);
                }
                catch
                {
                    selectEndDate = DateTime.Today;
                }

                MUser user = HttpContext.Current.Session["user_authen"] as MUser;
                // Unnamed arguments are passed as empty strings. With no user in the session, the
                // user id is 0.
                var source = MDataContext.Instance.SP_GetParkingLog(selectStartDate, selectEndDate, selectCarLicens,
                                 string.Empty, reportBranch, reportCarTyp, reportAgent, (user != null ? user.Id : 0), string.Empty);
           
                // The query result is copied into a DataTable, which SetDataSource below binds to
                // the layout.
                var dt = MDataContext.Instance.LINQToDataTable(source.AsEnumerable(), "SP_GetParkingLog");

                lblRecordCount.Visible = true;
                // With no rows, the session key is still null here, so ReloadReport empties the
                // viewer. The new document is closed and never stored.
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

                // Parameters are set by name, so these names must match the parameters defined in
                // the .rpt file.
                rpt.SetParameterValue("reportBeginDate", selectStartDate);
                rpt.SetParameterValue("reportEndDate", selectEndDate);

                string filter = GetFilterString();
                rpt.SetParameterValue("ReportFilter", filter);

                // From here the session owns the open document. It is closed only by the next
                // InitFilterData or CreateReport.
                Session["InOutByPartyReport"] = rpt;
                ReloadReport();
            }
            catch (Exception e)
            {
                // On failure the partial document is closed, the exception is passed to
                // HttpErrorPage through Session["ERR"], and the browser is redirected there.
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
        /// Binds whatever the session holds; null empties the viewer. UpdatePanel6.Update forces
        /// the viewer's panel to re-render on partial postbacks, and ShowFirstPage returns the
        /// viewer to page one.
        /// </summary>
        private void ReloadReport()
        {

            CrystalReportViewer2.ReportSource = Session["InOutByPartyReport"] as ReportDocument;
            UpdatePanel6.Update();
            CrystalReportViewer2.DataBind();
            CrystalReportViewer2.ShowFirstPage();
        }

        /// <summary>
        /// Builds the multi-line ReportFilter text, one AppendLine per filter.
        /// </summary>
        private string GetFilterString()
        {
            StringBuilder filter = new StringBuilder();
            try
            {
                if (Settings.Default.ShowReportFilter)
                {
                    CultureInfo cul = CultureInfo.GetCultureInfo("En-Gb");

                    // The range defaults to the earliest and latest CarDetails.RegisterDate and is
                    // replaced by each session date that parses. When parsing fails, this text
                    // shows that full range while CreateReport used today.
                    DateTime startDate = MDataContext.Instance.CarDetails.Min(b => b.RegisterDate);
                    DateTime endDate = MDataContext.Instance.CarDetails.Max(b => b.RegisterDate);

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

                    // ddMMyyyy prints two-digit day and month and a four-digit year with no
                    // separators, so the 3rd of April prints as 0304 followed by the year.
                    filter.AppendLine(string.Format("ช่วงเวลา : {0}",
                        string.Format("ตั้งแต่วันที่ {0:ddMMyyyy} ถึงวันที่ {1:ddMMyyyy}", startDate, endDate)));

                }

                // Each line shows fixed "all" wording when its All... flag is true, otherwise the
                // raw Select... session string.
                filter.AppendLine(string.Format("บริษัท/คลังสินค้า  : {0}",
                          Session["AllSites"].Equals(true) ? "ทั้งหมด" : Session["SelectSites"].ToString()));

                filter.AppendLine(string.Format("ประเภทลูกค้า : {0}",
                          Session["AllAgent"].Equals(true) ? "ทั้งหมด" : Session["SeleceAgent"].ToString()));

                filter.AppendLine(string.Format("ประเภทรถ : {0}",
                          Session["AllCarTyp"].Equals(true) ? "ทั้งหมด" : Session["SelectCarTyp"].ToString()));

                filter.AppendLine(string.Format("ทะเบียนรถ : {0}",
                          string.IsNullOrEmpty(txtCarLicens.Text) ? "ทั้งหมด" : txtCarLicens.Text));
            }
            catch { }

            // Any exception stops the appending, for example a null Select... key while its flag
            // is false. The lines built so far are still returned, so the report gets partial
            // filter text instead of failing.
            return filter.ToString();
        }
    }


}
