/*
 * Builds and shows a Crystal Reports listing of car registration records in one of three layouts,
 * chosen by the Mode query parameter. On first load, InitFilterData resets the session filter
 * flags and stores Mode as ReportFormat. CreateReport later reads those session keys and fetches
 * rows through a stored procedure over the full range of register dates. It binds the rows and
 * keeps the ReportDocument in Session["CarRegister_Document"]. Every request, postback or not,
 * reattaches that stored document to the viewer through ReloadReport. When an "All" flag is false,
 * the matching "Select" session key must hold a value.
 */
using CrystalDecisions.CrystalReports.Engine;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Data.Linq.SqlClient;
using System.Text;

namespace EllaBex
{
    public partial class CarRegisterPage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitFilterData();
            }

            // Reattaching on every request lets the viewer render the report kept in session; when
            // none is stored, the viewer gets no source.
            if (Session["CarRegister_Document"] != null)
            {
                ReloadReport();
            }

        }


        /// <summary>
        /// Closes any report left in session before dropping it, so its resources are released;
        /// then resets every filter flag to true, meaning all values.
        /// </summary>
        private void InitFilterData()
        {
            (Session["CarRegister_Document"] as ReportDocument)?.Close();
            Session["CarRegister_Document"] = null;
            Session["AllLicense"] = true;
            Session["AllAgent"] = true;
            Session["AllState"] = true;
            // ReportFormat holds the raw Mode text; "0", "1" and "2" pick layouts in CreateReport,
            // and a missing or other value falls through to the default file.
            Session["ReportFormat"] = Page.Request.Params["Mode"];
            Session["UseAllDay"] = true;
            Session["AllCarTyp"] = true;

            lblRecordCount.Text = string.Format("Total Records : {0}", 0);
            lblRecordCount.Visible = false;

            // The starting title is the same as the Mode "0" title, so a missing or unknown Mode
            // shows the first title.
            string reportName = "2.1 รายงานรถขนส่งสินค้า แยกตามทะเบียนรถ";
            if ("0".Equals(Page.Request.Params["Mode"]))
            {
                reportName = "2.1 รายงานรถขนส่งสินค้า แยกตามทะเบียนรถ";
            }
            else if ("1".Equals(Page.Request.Params["Mode"]))
            {
                reportName = "2.2 รายงานรถขนส่งสินค้า แยกตามประเภทรถ";
            }
            else if ("2".Equals(Page.Request.Params["Mode"]))
            {
                reportName = "2.3 รายงานรถขนส่งสินค้า แยกประเภทบริษัทรถขนส่ง";
            }
            lblReportName.Text = reportName;


        }


        /// <summary>
        /// Success replaces the session report with a new one. An empty result leaves the session
        /// slot null and closes the unused document. Any exception closes the document and
        /// redirects to the error page with the exception stored in Session["ERR"].
        /// </summary>
        private void CreateReport()
        {
            ReportDocument report_document = null;
            try
            {
                (Session["CarRegister_Document"] as ReportDocument)?.Close();
                Session["CarRegister_Document"] = null;
                report_document = new ReportDocument();
                if ("0".Equals(Session["ReportFormat"]))
                {
                    report_document.Load(Server.MapPath(@"~/Report/CarReport/ViewCarRegisByCar.rpt"));
                }
                else if ("1".Equals(Session["ReportFormat"]))
                {
                    report_document.Load(Server.MapPath(@"~/Report/CarReport/ViewCarRegisByCarTyp.rpt"));
                }
                else if ("2".Equals(Session["ReportFormat"]))
                {
                    report_document.Load(Server.MapPath(@"~/Report/CarReport/ViewCarRegisByCarAgent.rpt"));
                }
                else
                {
                    // The fallback file sits directly under ~/Report, not under the CarReport
                    // folder used by the three modes.
                    report_document.Load(Server.MapPath(@"~/Report/ViewCarRegisByCar.rpt"));
                }

                string reportFilter = GetFilterString();
       
                // Minimum and maximum RegisterDate across all CarDetails give the widest range, so
                // dates never narrow the result; an empty table throws here, and the catch turns
                // that into the error redirect.
                DateTime selectedMinDay = MDataContext.Instance.CarDetails.Min(b => b.RegisterDate);
                DateTime selectedMaxDay = MDataContext.Instance.CarDetails.Max(b => b.RegisterDate);

                // A true flag passes an empty string; otherwise the stored value is used, and a
                // null value makes ToString throw. The agent value is read from the key
                // "SeleceAgent", spelled as written.
                string license = Session["AllLicense"].Equals(true) ? "" : Session["SelectLicense"].ToString();
                string agent = Session["AllAgent"].Equals(true) ? "" : Session["SeleceAgent"].ToString();
                string State = Session["AllState"].Equals(true) ? "" : Session["SelectState"].ToString();
                string carTyp = Session["AllCarTyp"].Equals(true) ? "" : Session["SelectCarTyp"].ToString();

                int intUserId = MDataContext.Instance.GetCurrentUserID();
                var data = MDataContext.Instance.SP_GetCarRegisLog(selectedMinDay, selectedMaxDay, license, agent, State, carTyp, intUserId).AsEnumerable();
                DataTable processTable = MDataContext.Instance.LINQToDataTable(data, "SP_GetCarRegisLog");

                lblRecordCount.Visible = true;
                // With no rows, the red message is shown and ReloadReport runs against the cleared
                // session slot, so the viewer shows nothing.
                if (processTable.Rows.Count <= 0)
                {
                    lblRecordCount.Text = "ไม่พบข้อมูลสำหรับออกรายงานกรุณาตรวจสอบเงื่อนไขการออกรายงาน";
                    lblRecordCount.ForeColor = System.Drawing.Color.Red;
                    ReloadReport();
                    report_document.Close();
                    return;
                }
                lblRecordCount.ForeColor = System.Drawing.Color.Blue;
                lblRecordCount.Text = String.Format("จำนวนข้อมูล : {0}", processTable.Rows.Count);
                // The data source and the ReportFilter parameter are both set before the document
                // goes into session, so ReloadReport always receives a finished report.
                report_document.SetDataSource(processTable);
                report_document.SetParameterValue("ReportFilter", reportFilter);
                Session["CarRegister_Document"] = report_document;
                ReloadReport();
            }
            catch (Exception ex)
            {
                report_document?.Close();
                Session["ERR"] = ex;
                Response.Redirect("HttpErrorPage.aspx");
            }
        }



        protected void btn_CreateReport_Click(object sender, EventArgs e)
        {
            CreateReport();
        }
        /// <summary>
        /// Saves ParameterFieldInfo before binding and refreshing, then restores it, so the
        /// parameter values survive the refresh; both update panels are asked to re-render in the
        /// partial response.
        /// </summary>
        private void ReloadReport()
        {
            CrystalReportViewer2.ReportSource = (Session["CarRegister_Document"] as ReportDocument);
            CrystalDecisions.Shared.ParameterFields parameterFields = CrystalReportViewer2.ParameterFieldInfo;
            UpdatePanel6.Update();
            UpdatePanel1.Update();
            CrystalReportViewer2.DataBind();
            CrystalReportViewer2.RefreshReport();
            CrystalReportViewer2.ParameterFieldInfo = parameterFields;
        }



        /// <summary>
        /// Builds one line per filter, using the "all" label when its flag is true. It returns an
        /// empty string when ShowReportFilter is off. An exception, such as a null Select value, is
        /// swallowed and the lines built so far are returned.
        /// </summary>
        private string GetFilterString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                if (EllaBex.Properties.Settings.Default.ShowReportFilter)
                {
                    sb.AppendLine(String.Format("บริษัทขนส่ง : {0}", Session["AllAgent"].Equals(true) ? "ทั้งหมด" : Session["SeleceAgent"].ToString()));
                    sb.AppendLine(String.Format("ประเภทรถ : {0}", Session["AllCarTyp"].Equals(true) ? "ทั้งหมด" : Session["SelectCarTyp"].ToString()));
                    sb.AppendLine(String.Format("จังหวัด : {0}",Session["AllState"].Equals(true) ? "ทั้งหมด" : Session["SelectState"].ToString()));
                    sb.AppendLine(String.Format("ทะเบียนรถ : {0}",Session["AllLicense"].Equals(true) ? "ทั้งหมด" : Session["SelectLicense"].ToString()));
                }
            }
            catch { }
            return sb.ToString();
        }


    }
}
