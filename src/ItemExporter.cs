using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;

namespace NormeVo
{
    /// <summary>
    /// Writes extracted archive items as MSG or EML files: the export code of SaveData and RightExportItems.
    /// </summary>
    internal static class ItemExporter
    {
        /// <summary>
        /// Writes the items of each folder into its target folder, with progress, and tells the user how
        /// many items were written (or why the export stopped).
        /// </summary>
        /// <param name="dialog">the export dialog, owner of the messages</param>
        /// <param name="reader">the reader that converts the item files as the preview does</param>
        /// <param name="files">for each folder, its extracted item files (.eml or .meta)</param>
        /// <param name="targets">for each folder, the folder to write into; it is created</param>
        /// <param name="asMsg">true for .msg files, false for .eml files</param>
        /// <param name="progress">the dialog's progress bar</param>
        public static void Export(Form dialog, OLMFileReader reader, List<List<string>> files, List<string> targets, bool asMsg, ProgressBar progress)
        {
            progress.Value = 0;
            progress.Maximum = files.Sum(list => list.Count);
            int written = 0;
            try
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    Directory.CreateDirectory(targets[i]);
                    foreach (string file in files[i])
                    {
                        MapiMessage message = reader.LoadZimbraMessage(file);
                        string path = UniquePath(targets[i], message.Subject, asMsg ? ".msg" : ".eml");
                        if (asMsg)
                        {
                            message.Save(path);
                        }
                        else
                        {
                            message.SaveAsEml(path);
                        }
                        written++;
                        progress.Value = written;
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(dialog, "The export stopped after " + written + " items:\n" + ex.Message, dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show(dialog, "Export done. Items written: " + written + ".", dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// A path in the folder named after the subject, made safe for a file name, that no file has yet.
        /// </summary>
        private static string UniquePath(string folder, string subject, string extension)
        {
            StringBuilder name = new StringBuilder();
            foreach (char c in subject ?? "")
            {
                name.Append(c < ' ' || "\\/:*?\"<>|".IndexOf(c) >= 0 ? '_' : c);
            }
            string safe = name.ToString().Trim().TrimEnd('.');
            if (safe.Length > 100)
            {
                safe = safe.Substring(0, 100).Trim();
            }
            if (safe.Length == 0)
            {
                safe = "No Subject";
            }
            string path = Path.Combine(folder, safe + extension);
            for (int i = 2; File.Exists(path); i++)
            {
                path = Path.Combine(folder, safe + " (" + i + ")" + extension);
            }
            return path;
        }
    }
}
