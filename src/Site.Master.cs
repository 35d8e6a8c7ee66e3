/*
 * Master page that sends visitors with no signed-in display name in session to the login page,
 * then greets the user and shows counts of inbound and outbound remark rows as badges.
 */
using System;
using System.Web.UI;
using System.Data;

using SYDAVANData;

namespace EllaBex
{
    public partial class SiteMaster : System.Web.UI.MasterPage
    {
        DataTable dtbl;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session ["userAuthentication"]==null)
            {
                
                Response.Redirect("accountlogin.aspx?error=true");
                // Response.End stops the request here, so the greeting below never runs without a
                // user.
                Response.End();
            }

           Literal1.Text= string.Format("สวัสดีคุณ {0} - {1}", Session["userAuthentication"],Session["user_typ"]);
           try
               {

                   var dtblRemarkINBOUND_ = MDataContext.Instance.GetReportRemarkINBOUND();
                   int countRemarkINBOUND_ = dtblRemarkINBOUND_.Rows.Count;


                   var dtblRemarkOUTBOUND_ = MDataContext.Instance.GetReportRemarkOUTBOUND();
                   int countRemarkOUTBOUND_ = dtblRemarkOUTBOUND_.Rows.Count;

                   // Badges are blanked first and filled only for a positive count, so zero shows
                   // nothing; a failing query leaves them as the markup set them.
                   badge_remark_INBOUND.InnerText = "";


                   if (countRemarkINBOUND_ > 0)
                  {
                    badge_remark_INBOUND.InnerText = countRemarkINBOUND_.ToString();
                  }

                  
                    badge_remark_OUTBOUND.InnerText = "";


                    if (countRemarkOUTBOUND_ > 0)
                    {
                        badge_remark_OUTBOUND.InnerText = countRemarkOUTBOUND_.ToString();
                    }

               }
               catch { }
        }
    }
}
