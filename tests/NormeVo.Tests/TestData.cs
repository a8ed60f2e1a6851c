using System;
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Archives.Tar;
using SharpCompress.Common;
using SharpCompress.Writers;

namespace NormeVo.Tests
{
    /// <summary>
    /// Builds the test's Zimbra-style export (.tgz) from the text files under Data/Zimbra.
    /// </summary>
    internal static class TestData
    {
        public static string DataFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"); }
        }

        /// <summary>
        /// A fresh temporary folder.
        /// </summary>
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "normevo-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes Data/Zimbra as mailbox.tgz into a fresh folder and returns its path.
        /// </summary>
        public static string CreateZimbraArchive()
        {
            string source = Path.Combine(DataFolder, "Zimbra");
            string archivePath = Path.Combine(NewFolder(), "mailbox.tgz");
            using (TarArchive archive = TarArchive.Create())
            {
                foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    string entry = file.Substring(source.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
                    archive.AddEntry(entry, file);
                }
                archive.SaveTo(archivePath, new WriterOptions(CompressionType.GZip));
            }
            return archivePath;
        }
    }
}
