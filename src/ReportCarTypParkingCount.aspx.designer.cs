namespace EllaBex
{
    public partial class ReportCarTypParkingCount
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.Label lblReportName;
        protected global::System.Web.UI.UpdatePanel UpdatePanel6;
        protected global::System.Web.UI.WebControls.Label lblRecordCount;
        protected global::CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer2;
        protected global::System.Web.UI.UpdatePanel UpdatePanel5;
        protected global::System.Web.UI.WebControls.Button btn_CreateReport;
    }
}
