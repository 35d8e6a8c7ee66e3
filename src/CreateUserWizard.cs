using System;
using System.Web.UI.WebControls;

namespace EllaBex
{
    /// <summary>
    /// Mono's CreateUserWizard raises CreatingUser but then creates the membership user whatever the
    /// handler set in Cancel. This one stops there when the handler cancels, as ASP.NET does; Web.config
    /// maps asp:CreateUserWizard to it.
    /// </summary>
    public class CancellableCreateUserWizard : CreateUserWizard
    {
        class CreatingUserCancelled : Exception { }

        protected override void OnCreatingUser(LoginCancelEventArgs e)
        {
            base.OnCreatingUser(e);
            if (e.Cancel) throw new CreatingUserCancelled();
        }

        protected override void OnNextButtonClick(WizardNavigationEventArgs e)
        {
            try { base.OnNextButtonClick(e); }
            catch (CreatingUserCancelled) { e.Cancel = true; }
        }
    }
}
