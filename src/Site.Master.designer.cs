namespace EllaBex
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl badge_remark_INBOUND;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl badge_remark_OUTBOUND;
    }
}
