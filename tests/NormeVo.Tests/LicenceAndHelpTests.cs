/*
 * Exercises the toolbar Registration handler with a key the licence server turns down, the Help
 * About menu item opening its address through the BROWSER environment variable, and File Exit.
 * Register scripts the Registration dialog through FormHost.OnDialog in the same pattern the other
 * form tests use.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Paravit;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// Registration against the licence server, help links, exit.
    /// </summary>
    public class LicenceAndHelpTests
    {
        /// <summary>
        /// Opens Registration from the toolbar, types the key and clicks Register; the dialog is
        /// closed once the answer has been shown.
        /// </summary>
        private static void Register(FormHost host, string key)
        {
            bool clicked = false;
            host.OnDialog = form =>
            {
                // Any other dialog is closed straight away. The Registration form is closed once
                // it has been clicked and a dialog, the answer, has been recorded. Because each
                // host starts with no recorded dialogs, any count above zero means that answer.
                if (!(form is Registration) || (clicked && host.Dialogs.Count > 0))
                {
                    return true;
                }
                if (!clicked)
                {
                    clicked = true;
                    form.Controls.OfType<TextBox>().Single().Text = key;
                    // Posted so the accept button runs after this tick returns, and a later tick
                    // can close the answer message.
                    form.BeginInvoke(new Action(form.AcceptButton.PerformClick));
                }
                return false;
            };
            host.Call("toolStripButton2_Click_1", null, EventArgs.Empty);
        }

        [Fact]
        public void ARegistrationKeyIsRefusedAndTheDemoPlanStays()
        {
            using (FormHost host = new FormHost())
            {
                Register(host, "ABCD-1234-EFGH-5678");
                // Two dialogs captioned Registration are closed: the answer message and the
                // Registration form itself.
                Assert.Equal(new[] { "Registration", "Registration" }, host.Dialogs);
                // The refused key leaves the plan held in the form's lc field at Demo.
                Assert.Equal(LicensePlan.Demo, host.Get<LicenseData>("lc").Plan);
            }
        }

        [Fact]
        public void HelpAboutOpensItsConfiguredAddressInTheBrowser()
        {
            string folder = TestData.NewFolder();
            string browser = Path.Combine(folder, "browser.sh");
            string opened = Path.Combine(folder, "opened.txt");
            // The script that BROWSER points to writes its first argument, the address it was
            // asked to open, into opened.txt.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();
            Environment.SetEnvironmentVariable("BROWSER", browser);
            using (FormHost host = new FormHost())
            {
                host.Call("aboutToolStripMenuItem_Click", null, EventArgs.Empty);
                // The script runs outside the test thread, so the test polls for the file for up
                // to about ten seconds, 100 tries of 100 ms each.
                for (int i = 0; i < 100 && !File.Exists(opened); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal("https://normevo.example/about", File.ReadAllText(opened).Trim());
            }
        }

        [Fact]
        public void FileExitClosesTheWindow()
        {
            using (FormHost host = new FormHost())
            {
                host.Call("exitToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.True(host.Form.IsDisposed);
            }
        }
    }
}
