/*
 * Holds two pages. ReportSiteTimeUsage builds a Crystal Reports ranking of site time usage, and
 * the Mode request parameter picks the variant: "1" gives the minimum layout with ascending flag
 * Y, any other value the maximum layout with N. It follows the same session-key pattern:
 * InitFilterData resets filters, CreateReport loads the .rpt, fills it from SP_GetSiteTimeUsage
 * and stores the open document under SiteTimeUseReport, and Page_Load rebinds it on later
 * requests. HttpErrorPage receives any exception these pages put in Session["ERR"], logs and
 * reports it, and shows its details.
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
    public class ReportSiteTimeUsage : System.Web.UI.Page
    {
        protected UpdatePanel UpdatePanel6;
        protected Label lblRecordCount;
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer2;
        protected UpdatePanel UpdatePanel2;
        protected Label lblReportName;
        protected UpdatePanel UpdatePanel1;
        protected TextBox txtTakTop;
        protected UpdatePanel UpdatePanel5;
        protected Button btn_CreateReport;

        /// <summary>
        /// On the first request the filters are reset before the check, so no earlier report
        /// appears. Postbacks rebind the stored report before the button handler replaces it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitFilterData();
            }

            if (Session["SiteTimeUseReport"] != null)
            {
                ReloadReport();
            }
        }

        private void InitFilterData()
        {
            (Session["SiteTimeUseReport"] as ReportDocument)?.Close();
            Session["SiteTimeUseReport"] = null;
            CultureInfo cul = CultureInfo.GetCultureInfo("En-Gb");
            Session["AllLicense"] = true;
            Session["AllAgent"] = true;
            Session["AllSites"] = true;
            
            // Dates are En-GB text, day before month, and are parsed back with the same culture.
            Session["StartDate"] = DateTime.Today.ToString(cul);
            Session["EndDate"] = DateTime.Today.ToString(cul);
            Session["AllCarTyp"] = true;
            lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", 0);
            lblRecordCount.Visible = false;

            // Mode must be present in the request, because Params["Mode"] is dereferenced
            // directly. Only the exact string "1" gives the minimum title; every other value gives
            // the maximum title.
            if (this.Page.Request.Params["Mode"].Equals("1"))
            {
                lblReportName.Text = "3.4.1 รายงานการเปรียบเทียบรถขนส่งสินค้า ที่ใช้เวลาในการรับสินค้าน้อยที่สุด(แยกตามบริษัทผู้ติดต่อ)";
            }
            else
            {
                lblReportName.Text = "3.4.2 รายงานการเปรียบเทียบรถขนส่งสินค้า ที่ใช้เวลาในการรับสินค้ามากที่สุด(แยกตามบริษัทผู้ติดต่อ)";
            }

            // Re-renders the panel holding the title so the new text reaches the browser.
            UpdatePanel2.Update();
        }

        private void CreateReport()
        {
            // Declared outside the try so the catch can close a document that failed partway.
            ReportDocument rpt = null;
            try
            {
                (Session["SiteTimeUseReport"] as ReportDocument)?.Close();
                Session["SiteTimeUseReport"] = null;
                rpt = new ReportDocument();
                // The layout file follows the same Mode test as the title, so title, layout,
                // ascFlag and reportMode always agree.
                if (this.Page.Request.Params["Mode"].Equals("1"))
                {
                    rpt.Load(Server.MapPath("~/Report/SiteTimeUsageReportMin.rpt"));
                }
                else
                {
                    rpt.Load(Server.MapPath("~/Report/SiteTimeUsageReportMax.rpt"));
                }

                CultureInfo cul = CultureInfo.GetCultureInfo("En-Gb");

                DateTime? selectStartDate = null;
                DateTime? selectEndDate = null;
                
                string reportBranch = null;

                // A missing site key becomes an empty string for the data call.
                reportBranch = Session["SelectSites"] != null ? Session["SelectSites"].ToString() : "";

                // Either date falls back to today when its key is missing or does not parse.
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
                int reportTop = 5;

                // TryParse sets reportTop to 0 when it fails, so 5 is reassigned. For example,
                // "10" gives 10, while "ten" or an empty box gives 5. Any integer that parses,
                // including 0 or a negative, is passed on as is.
                if(!int.TryParse(this.txtTakTop.Text, out reportTop))
                {
                    reportTop = 5;
                }


                MUser user = HttpContext.Current.Session["user_authen"] as MUser;
                // With no session user, the data call gets user id 0.
                int userId = user != null ? user.Id : 0;
                // 'Y' for Mode "1" and 'N' otherwise, the same split as the layout choice above.
                char ascFlag = this.Page.Request.Params["Mode"].Equals("1") ? 'Y' : 'N';

                var source = MDataContext.Instance.SP_GetSiteTimeUsage(selectStartDate, selectEndDate, string.Empty, string.Empty, reportBranch, string.Empty, string.Empty, ascFlag, reportTop, userId);

                var dt = MDataContext.Instance.LINQToDataTable(source.AsEnumerable(), "SP_GetSiteTimeUsage");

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

                rpt.SetParameterValue("reportBeginDate", selectStartDate);
                rpt.SetParameterValue("reportEndDate", selectEndDate);
                // reportMode receives one of two Thai words picked by the same Mode test, and
                // reportTop receives the count actually used, after the fallback to 5.
                rpt.SetParameterValue("reportMode", this.Page.Request.Params["Mode"].Equals("1") ? "น้อย" : "มาก");
                rpt.SetParameterValue("reportTop", reportTop);

                string filter = GetFilterString();
                rpt.SetParameterValue("ReportFilter", filter);

                // The session owns this open document until the next InitFilterData or
                // CreateReport closes it.
                Session["SiteTimeUseReport"] = rpt;
                ReloadReport();
            }
            catch (Exception e)
            {
                // Errors close the partial document and go to HttpErrorPage through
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
        /// A null session value empties the viewer. The panel update re-renders it on partial
        /// postbacks, and ShowFirstPage resets it to page one.
        /// </summary>
        private void ReloadReport()
        {

            CrystalReportViewer2.ReportSource = Session["SiteTimeUseReport"] as ReportDocument;
            UpdatePanel6.Update();
            CrystalReportViewer2.DataBind();
            CrystalReportViewer2.ShowFirstPage();
        }

        /// <summary>
        /// Only the date line and the site line are produced for this report.
        /// </summary>
        private string GetFilterString()
        {
            StringBuilder filter = new StringBuilder();
            try
            {
                if (Settings.Default.ShowReportFilter)
                {
                    CultureInfo cul = CultureInfo.GetCultureInfo("En-Gb");

                    // The range defaults to the earliest and latest TransactionRaws.EntryDate and
                    // is replaced by each session date that parses.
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

                filter.AppendLine(string.Format("บริษัท/คลังสินค้า  : {0}",
                          Session["AllSites"].Equals(true) ? "ทั้งหมด" : Session["SelectSites"].ToString()));


              
            }
            catch { }

            // Any exception in the lines above returns the text built so far.
            return filter.ToString();
        }
    }

    /// <summary>
    /// Reads the exception other pages leave in Session["ERR"], passes it to ExceptionUtility for
    /// logging and notification, and fills the message and trace labels.
    /// </summary>
    public class HttpErrorPage : System.Web.UI.Page
    {
        protected Exception ex;
        protected Panel InnerErrorPanel;
        protected Label innerMessage;
        protected Label innerTrace;
        protected Label exMessage;
        protected Label exTrace;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                ex = Session["ERR"] as Exception;

                ExceptionUtility.LogException(ex, "HttpErrorPage");
                ExceptionUtility.NotifySystemOps(ex);

                // The message label is always filled. Trace labels and the inner-error panel are
                // shown only for local requests.
                exMessage.Text = ex.Message;
                exTrace.Text = ex.StackTrace;
                if (ex.InnerException != null)
                {
                    innerTrace.Text = ex.InnerException.StackTrace;
                    InnerErrorPanel.Visible = Request.IsLocal;
                    // The line combines the outer exception's Source with the inner exception's
                    // message.
                    innerMessage.Text = string.Format("HTTP {0}: {1}", ex.Source, ex.InnerException.Message);
                }

                // Show details only if request is local
                exTrace.Visible = Request.IsLocal;

                // Clear the error from the server
                Server.ClearError();
            }
            catch { }
        }
    }

}
