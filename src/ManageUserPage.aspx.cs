/*
 * Lets an operator pick a user from a grid, change that user's level and grant or revoke site
 * access. Picking a row stores the user id and the user's site list in session, and the two
 * buttons and the level drop-down act only on those stored values, so a row must be picked first.
 * Adding a site appends it to the cached list, while removing one reloads the list from the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;
using SYDAVANData;

namespace EllaBex
{
    public class ManageUserPage : System.Web.UI.Page
    {
        protected UpdatePanel UpdatePanel1;
        protected TextBox lblLogName;
        protected DropDownList DropDownList1;
        protected TextBox txtName;
        protected TextBox txtLastName;
        protected GridView GridView2;
        protected DropDownList DropDownList2;
        protected Button Button1;
        protected Button Button2;
        protected ObjectDataSource ObjectDataSource2;
        protected HiddenField user_id_hd;
        protected ObjectDataSource ObjectDataSource3;
        protected GridView GridView1;
        protected ObjectDataSource ObjectDataSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Keeps the edit panel hidden until a user row is picked.
            if (!IsPostBack)
            {
                UpdatePanel1.Visible = false;
            }
        }

        protected void GridView1_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            // The row's command argument carries the user id; a non-numeric value makes int.Parse
            // throw.
            var id = int.Parse(e.CommandArgument.ToString());
            var user = MDataContext.Instance.FindUserById(id);
            if(user != null)
            {
                lblLogName.Text = user.UserName;
                txtName.Text = user.Name;
                txtLastName.Text = user.LastName;
                user_id_hd.Value = id.ToString();
                DropDownList1.SelectedValue = user.UserType.ToString();

                var ls = MDataContext.Instance.GetUserSiteMaps(id);
                // Kept in session so later postbacks can check membership without querying again.
                Session["SITEEXS"] = ls;

                Session["usr_id_select"] = id;


                GridView2.DataSource = ls;
                GridView2.DataBind();

                UpdatePanel1.Visible = true;
                UpdatePanel1.Update();
            }
            else
            {
                // An unknown id clears the selection, so the buttons and the level drop-down do
                // nothing until another row is picked.
                Session["usr_id_select"] = null;
                Session["SITEEXS"] = null;
                UpdatePanel1.Visible = false;
                UpdatePanel1.Update();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            var ls = Session["SITEEXS"] as List<SiteEx>;
            if(ls!=null)
            {
                // Codes are compared with the drop-down value, so a site already in the list is
                // not added twice.
                if (ls.Where(b => b.Code == DropDownList2.SelectedValue).FirstOrDefault() == null)
                {
                    var site = MDataContext.Instance.FindSiteById(DropDownList2.SelectedValue);
                    MDataContext.Instance.AddUserSitMap(int.Parse(Session["usr_id_select"].ToString()),site);

                    // The new site is appended to the cached list instead of reloading it, so the
                    // grid shows it at once.
                    site.Selected = true;
                    ls.Add(site);

                    Session["SITEEXS"] = ls;
                    GridView2.DataSource = ls;
                    GridView2.DataBind();

                    UpdatePanel1.Visible = true;
                    UpdatePanel1.Update();
                }
            }
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            var ls = Session["SITEEXS"] as List<SiteEx>;
            if (ls != null)
            {
                if (ls.Where(b => b.Code == DropDownList2.SelectedValue).FirstOrDefault() != null)
                {
                    var site = MDataContext.Instance.FindSiteById(DropDownList2.SelectedValue);
                    MDataContext.Instance.RemoveUserSitMap(int.Parse(Session["usr_id_select"].ToString()), site);

                    site.Selected = true;

                    // After removal the list is rebuilt from the database and replaces the cached
                    // copy.
                    ls = MDataContext.Instance.GetUserSiteMaps( int.Parse(Session["usr_id_select"].ToString()));
                    Session["SITEEXS"] = ls;
                    GridView2.DataSource = ls;
                    GridView2.DataBind();

                    UpdatePanel1.Visible = true;
                    UpdatePanel1.Update();
                }
            }
        }
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
             if(Session["usr_id_select"] != null)
            {
                // The entry holds the boxed int stored when a row was picked, so the direct cast
                // succeeds.
                var usrid = (int)Session["usr_id_select"];
                var newLevel = int.Parse(DropDownList1.SelectedValue);

                MDataContext.Instance.ChangeUserLevel(usrid, newLevel);
                // Selecting again and rebinding the user grid shows the new level straight away.
                ObjectDataSource1.Select();
                GridView1.DataBind();


            }
        }
    }
}
