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

        /// <summary>
        /// Writes an archive of one folder of small mails ("Item 1" ... "Item N") into a fresh folder
        /// and returns its path.
        /// </summary>
        public static string CreateBulkArchive(string name, string folder, int count)
        {
            string source = NewFolder();
            string archivePath = Path.Combine(NewFolder(), name);
            using (TarArchive archive = TarArchive.Create())
            {
                for (int i = 1; i <= count; i++)
                {
                    string file = Path.Combine(source, i + "-Item.eml");
                    File.WriteAllText(file, "From: a@example.org\r\nSubject: Item " + i + "\r\n\r\nItem " + i + "\r\n");
                    archive.AddEntry(folder + "/" + i + "-Item.eml", file);
                }
                archive.SaveTo(archivePath, new WriterOptions(CompressionType.GZip));
            }
            return archivePath;
        }
    }
}
