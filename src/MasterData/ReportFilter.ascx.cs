using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Web.UI.WebControls;

namespace EllaBex.MasterData
{
    /// <summary>A code and name from a master-data table.</summary>
    public class MasterItem
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Filter controls of the report pages. On postback, before the page's button handler runs, it
    /// writes the Session keys the pages read: dates as en-GB text, each selection as a
    /// comma-separated list of codes or ids, with All… true when nothing is chosen.
    /// </summary>
    public class ReportFilter : System.Web.UI.UserControl
    {
        protected TextBox txtStartDate;
        protected TextBox txtEndDate;
        protected ListBox lstSites;
        protected ListBox lstCarTyp;
        protected ListBox lstAgent;
        protected TextBox txtLicense;
        protected TextBox txtState;

        /// <summary>"PartyTyp" fills the agent list with customer types instead of transport companies.</summary>
        public string AgentList { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                txtStartDate.Text = txtEndDate.Text = DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.GetCultureInfo("en-GB"));
                Bind(lstSites, MDataContext.Instance.GetSites(), "Code");
                Bind(lstCarTyp, MDataContext.Instance.GetCarTyps(), "Id");
                Bind(lstAgent, MDataContext.Instance.ExecuteQuery<MasterItem>(AgentList == "PartyTyp" ? "SELECT Code, Name FROM PartyTyp ORDER BY Code" : "SELECT Code, Name FROM Agent ORDER BY Code").ToList(), "Code");
                return;
            }
            Session["StartDate"] = Session["hdDateBegin"] = txtStartDate.Text;
            Session["EndDate"] = Session["hdDateEnd"] = txtEndDate.Text;
            Store("Sites", "SelectSites", lstSites.Items.Cast<ListItem>().Where(i => i.Selected).Select(i => i.Value));
            Store("CarTyp", "SelectCarTyp", lstCarTyp.Items.Cast<ListItem>().Where(i => i.Selected).Select(i => i.Value));
            Store("Agent", "SeleceAgent", lstAgent.Items.Cast<ListItem>().Where(i => i.Selected).Select(i => i.Value));
            Store("License", "SelectLicense", txtLicense.Text.Split(','));
            Store("State", "SelectState", txtState.Text.Split(','));
        }

        static void Bind(ListBox list, IEnumerable items, string valueField)
        {
            list.DataTextField = "Name";
            list.DataValueField = valueField;
            list.DataSource = items;
            list.DataBind();
        }

        void Store(string allName, string selectKey, System.Collections.Generic.IEnumerable<string> values)
        {
            string selection = string.Join(",", values.Select(v => v.Trim()).Where(v => v.Length > 0));
            Session[selectKey] = selection;
            Session["All" + allName] = selection.Length == 0;
        }
    }
}
