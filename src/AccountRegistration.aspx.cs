/*
 * Runs the account registration wizard and rejects bad input before any account is stored. Both
 * the Next button and the CreatingUser event call InvalidUser, which checks the typed username,
 * password and email in a fixed order and writes the first failing rule's text into one shared
 * label. When the checks pass, CreatingUser builds an MUser from the wizard fields and extra
 * template controls, then passes it to MDataContext.Instance.CreateUser. A false result cancels
 * the wizard's own creation. Once creation succeeds, the page redirects to Default.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SYDAVANData;


namespace EllaBex
{
    public partial class NewAccountRegisterPage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void CreateUserWizard1_CreatedUser(object sender, EventArgs e)
        {
            // Response.Redirect ends the response here, so the wizard's completion step is never
            // shown.
            Response.Redirect("Default.aspx");
        }

        protected void CreateUserWizard1_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {
        }

        protected void CreateUserWizard1_CreatingUser(object sender, LoginCancelEventArgs e)
        {
            // Validation runs here as well as on Next, so a submission that reaches creation
            // without pressing Next is still checked.
            bool invalid = InvalidUser();
            if (invalid == true)
            {
                // Setting Cancel stops the wizard from creating the user; InvalidUser has already
                // filled in and shown the label.
                e.Cancel = invalid;
                return;
            }
            // The step template must contain txtName, txtLastName and drpLevel: a missing control
            // makes the as-cast yield null and the property access throw, and int.Parse needs
            // drpLevel values to be integer strings.
            MUser newUser = new MUser
            {
                Password = CreateUserWizard1.Password,
                UserName = CreateUserWizard1.UserName,
                Name = (CreateUserWizard1.CreateUserStep.ContentTemplateContainer.FindControl("txtName") as TextBox).Text,
                LastName = (CreateUserWizard1.CreateUserStep.ContentTemplateContainer.FindControl("txtLastName") as TextBox).Text,
                UserType = int.Parse((CreateUserWizard1.CreateUserStep.ContentTemplateContainer.FindControl("drpLevel") as DropDownList).SelectedValue),
            };
            // Display joins first and last name with one space, so "Ann" and "Lee" give "Ann Lee".
            newUser.Display = string.Format("{0} {1}", newUser.Name, newUser.LastName);
            if (!MDataContext.Instance.CreateUser(newUser))
            {
                InvalidUserNameOrPasswordMessage.Text = "Cannot Create User";
                InvalidUserNameOrPasswordMessage.Visible = true;
                e.Cancel = true;
            }
            else
            {
                InvalidUserNameOrPasswordMessage.Visible = false;
            }
        }

        /// <summary>
        /// Returns true at the first failed rule, after setting and showing its message, and
        /// returns false only when all four rules pass; on false the label is left as it was.
        /// </summary>
        private bool InvalidUser()
        {
            String vUsername = CreateUserWizard1.UserName.Trim();
            // A length change after Trim means leading or trailing whitespace: " bob" trims to
            // "bob", so 4 differs from 3 and the name is rejected.
            if (CreateUserWizard1.UserName.Length != vUsername.Length)
            {
                InvalidUserNameOrPasswordMessage.Text = "The username cannot contain leading or trailing spaces.";
                InvalidUserNameOrPasswordMessage.Visible = true;
                return true;
            }
            if (MDataContext.Instance.IsUserNameDupicate(vUsername))
            {
                InvalidUserNameOrPasswordMessage.Text = "That account already exists. Please select an different account name.";
                InvalidUserNameOrPasswordMessage.Visible = true;
                return true;
            }
            // The match ignores case, so username "Bob" rejects password "myBOB123"; an empty
            // username matches at index 0 and is rejected here.
            if (CreateUserWizard1.Password.IndexOf(vUsername, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                InvalidUserNameOrPasswordMessage.Text = "The username may not appear anywhere in the password.";
                InvalidUserNameOrPasswordMessage.Visible = true;
                return true;
            }

            if (!MDataContext.Instance.IsValidEmailAddress(CreateUserWizard1.Email))
            {
                InvalidUserNameOrPasswordMessage.Text = "Invalid Email Address";
                InvalidUserNameOrPasswordMessage.Visible = true;
                return true;
            }
            return false;
        }

        protected void CreateUserWizard1_CancelButtonClick(object sender, EventArgs e)
        {
        }

        protected void CreateUserWizard1_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Any failed rule cancels navigation and keeps the user on the entry step with the
            // message showing.
            e.Cancel = InvalidUser();
        }

    }
}
