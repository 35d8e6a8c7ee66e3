/*
 * Builds a parking in/out report from a stored procedure and shows it in a report viewer. The
 * first load resets the filter values kept in session; the create button reads them plus the
 * licence text box, fetches rows, converts them to a DataTable and binds them to a report
 * document. The finished document is kept in session, and each load reattaches a stored document
 * so later postbacks such as paging still render it. Failures are kept in session and lead to an
 * error page.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;
using System.Text;
using System.Globalization;
using SYDAVANData;
namespace EllaBex
{
    public class ReportCarInOut : System.Web.UI.Page
    {
        protected Label lblReportName;
        protected UpdatePanel UpdatePanel6;
        protected Label lblRecordCount;
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer2;
        protected UpdatePanel UpdatePanel1;
        protected TextBox txtCarLicens;
        protected UpdatePanel UpdatePanel5;
        protected Button btn_CreateReport;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                InitFilterData();
            }
            // Runs on postbacks too, so the stored document is shown again after any request on
            // this page.
            if (Session["CarInout_Document"] != null)
            {
                ReloadReport();
            }
        }

        private void InitFilterData()
        {
            (Session["CarInout_Document"] as ReportDocument)?.Close();
            Session["CarInout_Document"] = null;
            CultureInfo provider = CultureInfo.GetCultureInfo("En-Gb");
            // The All flags start true, meaning no filter for that field, and GetFilterString
            // prints a fixed label for them.
            Session["AllLicense"] = true;

            Session["AllAgent"] = true;


            Session["AllSites"] = true;

            // Dates are written with the en-GB culture, day before month, and parsed back with the
            // same culture, so the round trip does not depend on the server's culture.
            Session["StartDate"] = DateTime.Today.ToString(provider);
            Session["EndDate"] = DateTime.Today.ToString(provider);

            Session["AllCarTyp"] = true;

            txtCarLicens.Text = string.Empty;
            lblRecordCount.Text = string.Format("Total Records : {0}", 0);
            lblRecordCount.Visible = false;
        }

        private void CreateReport()
        {
            CrystalDecisions.CrystalReports.Engine.ReportDocument newReport = null;
            try
            {
                (Session["CarInout_Document"] as ReportDocument)?.Close();
                Session["CarInout_Document"] = null;
                newReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                // Load needs a physical path, so the app-relative path is mapped first.
                newReport.Load(Server.MapPath("~/Report/ReportCarInOutV2.rpt"));



                CultureInfo provider = CultureInfo.GetCultureInfo("En-Gb");
                DateTime? reportBeginDate=null;
                DateTime? reportEndDate = null;
                String carLicense = null, carTypeIds = null, TransportId = null, SiteId = null;

                carLicense = string.IsNullOrEmpty(txtCarLicens.Text) ? "" : txtCarLicens.Text;

                // Each id list comes from session as one string, or is empty when that entry is
                // missing.
                carTypeIds = Session["SelectCarTyp"] != null ? Session["SelectCarTyp"].ToString() : "";
                TransportId = Session["SeleceAgent"] != null ? Session["SeleceAgent"].ToString() : "";
                SiteId = Session["SelectSites"] != null ? Session["SelectSites"].ToString() : "";

                if (Session["AllCarTyp"].Equals(true) == false)
                {
                    var carTypeIdList = carTypeIds.Split(',').Distinct();

                    var carTypeCodeArr = MDataContext.Instance.GetCarTyps().Where(t => carTypeIdList.Contains(t.Id.ToString())).Select(t => t.Name).ToArray();
                    var carTypeCodes = string.Join(",", carTypeCodeArr);
                }

                try
                {
                    // A missing entry or an unparsable value falls back to today instead of
                    // stopping the report.
                    reportBeginDate = DateTime.Parse(Session["StartDate"].ToString(), provider);
                }
                catch
                {
                    reportBeginDate = DateTime.Today;
                }
                try
                {
                    reportEndDate = DateTime.Parse(Session["EndDate"].ToString(), provider);
                }
                catch
                {
                    reportEndDate = DateTime.Today;
                }

                var msuser = HttpContext.Current.Session["user_authen"] as MUser;
                // With no user in session the procedure gets 0 as the user id.
                int? UserId = msuser != null ? msuser.Id : 0;
               
                List<SP_GetParkingLogResult> data = MDataContext.Instance.SP_GetParkingLog(reportBeginDate, reportEndDate
              ,carLicense, TransportId,
              SiteId, carTypeIds,"",UserId,"").ToList();

                // The materialised rows become a table named after the procedure so the report can
                // take them as its data source.
                DataTable tb = MDataContext.Instance.LINQToDataTable(data.AsEnumerable(), "SP_GetParkingLog");

                lblRecordCount.Visible = true;
                // With no rows the message shows in red and the viewer is rebound to the already
                // cleared session entry, so no older report stays on screen; the new document is
                // closed.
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



                // These names must match the parameters defined in the loaded report file.
                newReport.SetParameterValue("reportBeginDate", reportBeginDate);
                newReport.SetParameterValue("reportEndDate", reportEndDate);

                newReport.SetParameterValue("ReportFilter", filter);

                // Only a fully prepared document is put in session, so Page_Load never reattaches
                // a half-built one.
                Session["CarInout_Document"] = newReport;

                ReloadReport();
            }
            catch (Exception ex)
            {
                // The catch closes the new document, keeps the exception under ERR for the error
                // page and redirects there.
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
            CrystalReportViewer2.ReportSource = (Session["CarInout_Document"] as ReportDocument);
            UpdatePanel6.Update();
            CrystalReportViewer2.DataBind();
            CrystalReportViewer2.ShowFirstPage();
        }

        private string GetFilterString()
        {
            StringBuilder stb = new StringBuilder();
            try
            {
                if(Properties.Settings.Default.ShowReportFilter)
                {
                CultureInfo provider = CultureInfo.GetCultureInfo("En-Gb");
                // These database extremes are only fallbacks; the session dates below replace them
                // whenever they parse.
                var minDate = MDataContext.Instance.CarDetails.Min(b => b.RegisterDate);
                var maxDate = MDataContext.Instance.CarDetails.Max(b => b.RegisterDate);

                try
                {
                    minDate = DateTime.Parse(Session["StartDate"].ToString(), provider);
                }
                catch { }
                try
                {
                    maxDate = DateTime.Parse(Session["EndDate"].ToString(), provider);
                }
                catch { }

                // Dates print as eight digits with no separators: day, then month, then the
                // four-digit year.
                stb.AppendLine(string.Format("ช่วงเวลา : {0}", string.Format("ตั้งแต่วันที่ {0:ddMMyyyy} ถึงวันที่ {1:ddMMyyyy}", minDate, maxDate)));
                }
                // Each line shows a fixed label when its All flag is true, otherwise the raw
                // comma-separated ids from session; the licence line uses the text box.
                stb.AppendLine(string.Format("บริษัท/คลังสินค้า  : {0}", ((Session["AllSites"].Equals(true)) ? "ทั้งหมด" : Session["SelectSites"].ToString())));
                stb.AppendLine(string.Format("บริษัทขนส่ง : {0}", ((Session["AllAgent"].Equals(true)) ? "ทั้งหมด" : Session["SeleceAgent"].ToString())));
                stb.AppendLine(string.Format("ประเภทรถ : {0}", ((Session["AllCarTyp"].Equals(true)) ? "ทั้งหมด" : Session["SelectCarTyp"].ToString())));
                stb.AppendLine(string.Format("ทะเบียนรถ : {0}", ((string.IsNullOrEmpty(txtCarLicens.Text)) ? "ทั้งหมด" : txtCarLicens.Text)));
            }
            catch { }
            // Any exception is swallowed, returning only the lines appended before it.
            return stb.ToString();
        }
    }
}
