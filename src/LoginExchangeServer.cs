/*
 * Collects an Exchange Web Services address, user name and password, and signs in with
 * EWSClient.GetEWSClient. A failed sign-in shows the error and leaves the dialog open for another
 * try. A successful one fills exchange_client, username, usertype, MailBoxList and
 * connecting_thread, calls the SignedIn hook and closes the dialog. Subclasses such as
 * LoginOffice365 reuse the layout through the protected server label and box, and add their own
 * step in SignedIn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;

namespace NormeVo
{
    /// <summary>
    /// Signs in to an Exchange server.
    /// </summary>
    public class LoginExchangeServer : Form
    {
        public string SERVER { get; set; }
        /// <summary>
        /// Set only when the sign-in succeeds; otherwise it keeps its earlier value.
        /// </summary>
        public IEWSClient exchange_client { get; set; }
        /// <summary>
        /// After sign-in, holds a single entry for the signed-in user.
        /// </summary>
        public List<UserMailBox> MailBoxList { get; set; }
        public string usertype { get; set; }
        public string username { get; set; }
        /// <summary>
        /// Set to true only on a successful sign-in, together with exchange_client.
        /// </summary>
        public bool connecting_thread { get; set; }

        /// <summary>
        /// The service's address; the Office 365 dialog fills it from the settings.
        /// </summary>
        protected readonly TextBox textBoxServer = new TextBox { Location = new Point(110, 12), Width = 260 };
        /// <summary>
        /// Protected, like the box above, so a subclass can relabel the field or fill and lock it.
        /// </summary>
        protected readonly Label labelServer = new Label { Text = "EWS address", Location = new Point(12, 15), AutoSize = true };
        private readonly TextBox textBoxUser = new TextBox { Location = new Point(110, 42), Width = 260 };
        private readonly TextBox textBoxPassword = new TextBox { Location = new Point(110, 72), Width = 260, UseSystemPasswordChar = true };

        /// <summary>
        /// Builds the dialog: the server's EWS address, user name, password, Sign In and Cancel.
        /// </summary>
        public LoginExchangeServer()
        {
            Text = "Sign in to Exchange Server";
            ClientSize = new Size(390, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Button buttonSignIn = new Button { Text = "Sign In", Location = new Point(214, 110) };
            // Its DialogResult closes a modally shown dialog with Cancel and nothing signed in.
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(295, 110), DialogResult = DialogResult.Cancel };
            buttonSignIn.Click += buttonSignIn_Click;
            Controls.Add(labelServer);
            Controls.Add(textBoxServer);
            Controls.Add(new Label { Text = "User name", Location = new Point(12, 45), AutoSize = true });
            Controls.Add(textBoxUser);
            Controls.Add(new Label { Text = "Password", Location = new Point(12, 75), AutoSize = true });
            Controls.Add(textBoxPassword);
            Controls.Add(buttonSignIn);
            Controls.Add(buttonCancel);
            AcceptButton = buttonSignIn;
            CancelButton = buttonCancel;
        }

        private void buttonSignIn_Click(object sender, EventArgs e)
        {
            // Server and user name are trimmed here and when passed on; the password is used as
            // typed.
            if (textBoxServer.Text.Trim() == "" || textBoxUser.Text.Trim() == "" || textBoxPassword.Text == "")
            {
                MessageBox.Show(this, "Please enter the EWS address, the user name and the password.", "Sign in", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                exchange_client = EWSClient.GetEWSClient(textBoxServer.Text.Trim(), textBoxUser.Text.Trim(), textBoxPassword.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not sign in:\n" + ex.Message, "Sign in failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            username = textBoxUser.Text.Trim();
            usertype = "User";
            MailBoxList = new List<UserMailBox> { new UserMailBox { username = username } };
            connecting_thread = true;
            // Runs before Close, while the dialog's controls still hold what was entered.
            SignedIn();
            Close();
        }

        /// <summary>
        /// Called once the sign-in has succeeded, before the dialog closes.
        /// </summary>
        protected virtual void SignedIn()
        {
        }
    }
}
