/*
 * Collects a Zimbra server's IMAP address, port, SSL choice, user name and password, and signs in
 * by constructing an ImapClient. On success it keeps the client and the user name and sets
 * DialogResult to OK, which closes the dialog when it was shown modally. A bad entry or a failed
 * sign-in shows a message and leaves the dialog open. The caller takes the session from
 * imap_client after the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;

namespace NormeVo
{
    /// <summary>
    /// Signs in to a Zimbra server over IMAP: server, port, SSL, user name and password.
    /// </summary>
    public class LoginZimbra : Form
    {
        private readonly TextBox textBoxServer = new TextBox();
        /// <summary>
        /// 993, the usual port for IMAP over SSL, matches the SSL box that is checked by default.
        /// </summary>
        private readonly TextBox textBoxPort = new TextBox { Text = "993" };
        private readonly CheckBox checkBoxSsl = new CheckBox { Text = "Use SSL", Checked = true };
        private readonly TextBox textBoxUserName = new TextBox();
        private readonly TextBox textBoxPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly Button buttonSignIn = new Button { Text = "Sign in" };
        private readonly Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        /// <summary>
        /// The signed-in IMAP session, once the sign-in has succeeded.
        /// </summary>
        public ImapClient imap_client { get; private set; }

        /// <summary>
        /// The user name that signed in.
        /// </summary>
        public string username { get; private set; }

        /// <summary>
        /// Lays out the dialog.
        /// </summary>
        public LoginZimbra()
        {
            Text = "Online Zimbra";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(340, 210);
            // Labels pair with fields by index; the SSL row gets an empty label because the check
            // box carries its own text.
            string[] labels = { "Server", "Port", "", "User name", "Password" };
            Control[] fields = { textBoxServer, textBoxPort, checkBoxSsl, textBoxUserName, textBoxPassword };
            for (int i = 0; i < fields.Length; i++)
            {
                // Rows are 32 pixels apart, with each label 3 pixels lower than its field: the
                // password row, i = 4, puts its label at y 143 and its field at 140.
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + i * 32), AutoSize = true });
                fields[i].Location = new Point(100, 12 + i * 32);
                fields[i].Width = 225;
                Controls.Add(fields[i]);
            }
            buttonSignIn.Location = new Point(169, 175);
            buttonSignIn.Click += buttonSignIn_Click;
            buttonCancel.Location = new Point(250, 175);
            Controls.Add(buttonSignIn);
            Controls.Add(buttonCancel);
            AcceptButton = buttonSignIn;
            CancelButton = buttonCancel;
        }

        private void buttonSignIn_Click(object sender, EventArgs e)
        {
            int port;
            // The port must parse as an integer, so "abc" is refused here; no range is checked at
            // this point.
            if (textBoxServer.Text.Trim() == "" || textBoxUserName.Text.Trim() == "" || textBoxPassword.Text == "" || !int.TryParse(textBoxPort.Text, out port))
            {
                MessageBox.Show(this, "Please enter the server, the port, the user name and the password.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                imap_client = new ImapClient(textBoxServer.Text.Trim(), port, textBoxUserName.Text.Trim(), textBoxPassword.Text, checkBoxSsl.Checked);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not sign in:\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            username = textBoxUserName.Text.Trim();
            // Reached only after the client was built, so OK always comes with imap_client and
            // username set.
            DialogResult = DialogResult.OK;
        }
    }
}
