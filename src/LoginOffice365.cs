using System.Configuration;

namespace NormeVo
{
    /// <summary>
    /// Signs in to Office 365: the Exchange sign-in, with the service's address taken from the settings.
    /// </summary>
    public class LoginOffice365 : LoginExchangeServer
    {
        public object access_paramiter { get; set; }

        /// <summary>
        /// Builds the dialog: the service's address (read only), user name, password, Sign In and Cancel.
        /// </summary>
        public LoginOffice365()
        {
            Text = "Sign in to Office 365";
            labelServer.Text = "Service";
            textBoxServer.Text = ConfigurationManager.AppSettings["office365_ews_url"];
            textBoxServer.ReadOnly = true;
        }

        /// <summary>
        /// Keeps the service's address as the access parameter handed to the Office365 form.
        /// </summary>
        protected override void SignedIn()
        {
            access_paramiter = textBoxServer.Text;
        }
    }
}
