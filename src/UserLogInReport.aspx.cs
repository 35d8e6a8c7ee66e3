/*
 * Builds a sign-in history report for a date range and shows it in a report viewer. The first load
 * clears any stored document and sets both range dates in session to today; the create button
 * parses them, runs the login procedure, converts its rows to a DataTable and binds them to a
 * report document kept in session. Each load reattaches a stored document, so viewer postbacks
 * still render it.
 */
using System;
using System.Data;

using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;
using System.Text;
using System.Globalization;

namespace EllaBex
{
    public class UserLogInReportPage : System.Web.UI.Page
    {
        protected UpdatePanel UpdatePanel1;
        protected Label lblReportName;
        protected UpdatePanel UpdatePanel6;
        protected Label lblRecordCount;
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer2;
        protected UpdatePanel UpdatePanel5;
        protected Button btn_CreateReport;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                (Session["userlogin_Document"] as ReportDocument)?.Close();
                Session["userlogin_Document"] = null;
                CultureInfo provider = CultureInfo.GetCultureInfo("En-Gb");
                // Dates are stored as en-GB text, day before month, and CreateReport parses them
                // with the same culture.
                Session["hdDateBegin"] = DateTime.Today.ToString(provider);
                Session["hdDateEnd"] = DateTime.Today.ToString(provider);
                lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", 0);
                lblRecordCount.Visible = false;
            }
            if (Session["userlogin_Document"] != null)
            {
                ReloadReport();
            }
        }

        private void CreateReport()
        {
            CrystalDecisions.CrystalReports.Engine.ReportDocument newReport = null;
            try
            {
                (Session["userlogin_Document"] as ReportDocument)?.Close();
                Session["userlogin_Document"] = null;
                newReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                newReport.Load(Server.MapPath("~/Report/UserLogInReport.rpt"));

                CultureInfo provider = CultureInfo.GetCultureInfo("En-Gb");
                // There is no fallback here: a missing or unparsable date throws, and the catch
                // below sends the user to the error page.
                DateTime reportBeginDate = DateTime.Parse(Session["hdDateBegin"].ToString(), provider);
                DateTime reportEndDate = DateTime.Parse(Session["hdDateEnd"].ToString(), provider);

                var data = MDataContext.Instance.Sp_GetUserLogin(reportBeginDate, reportEndDate).AsEnumerable();

                DataTable tb = MDataContext.Instance.LINQToDataTable(data, "Sp_GetUserLogin");

                lblRecordCount.Visible = true;
                // With no rows the red message shows and the viewer is rebound to the cleared
                // session entry, so an older report is not left on screen.
                if (tb.Rows.Count <= 0)
                {
                    lblRecordCount.Text = "ไม่พบข้อมูลสำหรับออกรายงานกรุณาตรวจสอบเงื่อนไขการออกรายงาน";
                    lblRecordCount.ForeColor = System.Drawing.Color.Red;
                    ReloadReport();
                    newReport.Close();
                    return;
                }
                lblRecordCount.ForeColor = System.Drawing.Color.Blue;
                lblRecordCount.Text = string.Format("จำนวนข้อมูล : {0}", tb.Rows.Count);
                newReport.SetDataSource(tb);

                String filter = GetFilterString();

                newReport.SetParameterValue("ReportFilter", filter);

                // Stored only once fully prepared, so Page_Load reattaches a complete document.
                Session["userlogin_Document"] = newReport;

                ReloadReport();
            }
            catch (Exception ex)
            {
                // The exception is kept under ERR in session for the error page before the
                // redirect.
                newReport?.Close();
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
            CrystalReportViewer2.ReportSource = (Session["userlogin_Document"] as ReportDocument);
            UpdatePanel6.Update();
            CrystalReportViewer2.DataBind();
            CrystalReportViewer2.ShowFirstPage();
        }

        private string GetFilterString()
        {
            StringBuilder stb = new StringBuilder();
            try
            {
                if (Properties.Settings.Default.ShowReportFilter)
                {
                    CultureInfo provider = CultureInfo.GetCultureInfo("En-Gb");
                    // The full span of logged sign-ins is only a fallback, replaced by each
                    // session date that parses.
                    var minDate = MDataContext.Instance.UserLogInSessions.Min(b => b.LogDateTime);
                    var maxDate = MDataContext.Instance.UserLogInSessions.Max(b => b.LogDateTime);

                    try
                    {
                        minDate = DateTime.Parse(Session["hdDateBegin"].ToString(), provider);
                    }
                    catch { }
                    try
                    {
                        maxDate = DateTime.Parse(Session["hdDateEnd"].ToString(), provider);
                    }
                    catch { }

                    // The '/' in these formats becomes the current thread culture's date
                    // separator, because no culture is passed to this Format call.
                    stb.AppendLine(string.Format("ช่วงเวลา : {0}", string.Format("ตั้งแต่วันที่ {0:dd/MM/yyyy} ถึงวันที่ {1:dd/MM/yyyy}", minDate, maxDate)));

                }
            }
            catch { }
            // Returns an empty string when the setting is off or any step throws, so the report
            // then gets no filter text.
            return stb.ToString();
        }
    }
}
