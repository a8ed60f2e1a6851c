using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// The local Dovecot of tests/dovecot/start.sh (users test@example.org, with seeded mail, and
    /// gmail@example.org, empty; password secret), started once for the tests that speak IMAP and stopped at their end,
    /// on the port that the tests' settings give the Gmail server.
    /// </summary>
    public sealed class Dovecot : IDisposable
    {
        public const string User = "test@example.org";
        public const string GmailUser = "gmail@example.org";
        public const string Password = "secret";
        public readonly int Port;
        private readonly string folder;

        public Dovecot()
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "dovecot", "start.sh");
            Environment.SetEnvironmentVariable("DOVECOT_PORT", ConfigurationManager.AppSettings["gmail_imap_port"]);
            string[] lines = Run("bash", "\"" + Path.GetFullPath(script) + "\"").Split('\n');
            Port = int.Parse(lines.Single(l => l.StartsWith("DOVECOT_PORT=")).Substring(13));
            folder = lines.Single(l => l.StartsWith("DOVECOT_DIR=")).Substring(12).Trim();
        }

        public void Dispose()
        {
            Run("dovecot", "-c \"" + folder + "/dovecot.conf\" stop");
            Directory.Delete(folder, true);
        }

        private static string Run(string file, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, file + " " + arguments + " failed");
                return output;
            }
        }
    }

    [CollectionDefinition("Dovecot")]
    public class DovecotCollection : ICollectionFixture<Dovecot>
    {
    }
}
