namespace EllaBex
{
    public partial class MasterPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlLink Link1;
        protected global::System.Web.UI.HtmlControls.HtmlLink Link2;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Image Image1;
        protected global::System.Web.UI.WebControls.LoginView LoginView1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A2;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdateProgress UpdateProgress2;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder3;
    }
}
