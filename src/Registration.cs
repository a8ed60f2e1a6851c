/*
 * Collects a registration key and passes it, trimmed, to lc.Register. The caller must set lc
 * before Register is clicked, because the handler calls it without a null check. If the key is
 * accepted, a thank-you message is shown and the dialog closes. If not, the dialog stays open for
 * another try. Enter clicks Register and Escape clicks Close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Paravit;

namespace NormeVo
{
    /// <summary>
    /// Takes a registration key and sends it to the licence server.
    /// </summary>
    public class Registration : Form
    {
        private readonly TextBox textBoxKey = new TextBox();
        private readonly Button buttonRegister = new Button();
        private readonly Button buttonClose = new Button();

        /// <summary>
        /// The licence the key is registered on.
        /// </summary>
        public LicenseData lc { get; set; }

        /// <summary>
        /// Builds the dialog.
        /// </summary>
        public Registration()
        {
            Label label = new Label { Text = "Registration key:", Location = new Point(12, 15), AutoSize = true };
            textBoxKey.Location = new Point(12, 35);
            textBoxKey.Size = new Size(300, 20);
            buttonRegister.Text = "Register";
            buttonRegister.Location = new Point(156, 65);
            buttonRegister.Click += new EventHandler(buttonRegister_Click);
            buttonClose.Text = "Close";
            buttonClose.Location = new Point(237, 65);
            // With this DialogResult, clicking Close ends the dialog when it is shown modally,
            // without a click handler.
            buttonClose.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label, textBoxKey, buttonRegister, buttonClose });
            // AcceptButton lets Enter in the key box act as a Register click, and CancelButton
            // lets Escape act as a Close click.
            AcceptButton = buttonRegister;
            CancelButton = buttonClose;
            ClientSize = new Size(324, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "Registration";
        }

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            // Trimming first means a key of only spaces counts as empty and is never sent on to
            // lc.Register.
            if (textBoxKey.Text.Trim() == "")
            {
                MessageBox.Show(this, "Please enter your registration key.", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (lc.Register(textBoxKey.Text.Trim()))
            {
                MessageBox.Show(this, "Thank you: the key was accepted.", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            else
            {
                MessageBox.Show(this, "The key was not accepted. The program stays on the demo plan.", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
