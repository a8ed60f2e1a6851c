using System.Collections.Generic;
using System.IO;
using Aspose.Email.Mapi;

namespace NormeVo
{
    /// <summary>
    /// The items of an opened Zimbra archive, folder by folder, as the list, the export and the
    /// migrations read them.
    /// </summary>
    internal static class ZimbraItems
    {
        /// <summary>
        /// The items of one archive folder (not of its sub-folders), one file each: its .eml for a
        /// mail (never the mail's own .eml.meta), else its .meta for a contact, appointment or task.
        /// </summary>
        /// <param name="files">the archive's files</param>
        /// <param name="folderPath">the folder's path in the archive, parts separated by '/'</param>
        public static List<xFileInfo> FolderItems(List<xFileInfo> files, string folderPath)
        {
            Dictionary<string, xFileInfo> items = new Dictionary<string, xFileInfo>();
            List<string> order = new List<string>();
            foreach (xFileInfo file in files)
            {
                string extension = Path.GetExtension(file.FilePath).ToLower();
                int slash = file.FilePath.LastIndexOf('/');
                if ((slash < 0 ? "" : file.FilePath.Substring(0, slash)) != folderPath || (extension != ".eml" && extension != ".meta")
                    || file.FilePath.ToLower().EndsWith(".eml.meta"))
                {
                    continue;
                }
                string item = file.FilePath.Substring(0, file.FilePath.Length - extension.Length);
                if (!items.ContainsKey(item))
                {
                    order.Add(item);
                    items[item] = file;
                }
                else if (extension == ".eml")
                {
                    items[item] = file;
                }
            }
            return order.ConvertAll(item => items[item]);
        }

        /// <summary>
        /// Extracts the items from the archive and gives the path of each extracted file.
        /// </summary>
        public static List<string> Extract(OLMFileReader reader, List<xFileInfo> items)
        {
            reader.ExtractZimbraFileList(items);
            string folder = Path.Combine(reader.tempPath, "MessagePrivew");
            return items.ConvertAll(item => Path.Combine(folder, item.FilePath));
        }

        /// <summary>
        /// Reads the items of one archive folder as MAPI items (mail, contact, appointment, task).
        /// </summary>
        public static List<MapiMessage> ReadFolder(OLMFileReader reader, List<xFileInfo> files, string folderPath)
        {
            return Extract(reader, FolderItems(files, folderPath)).ConvertAll(file => reader.LoadZimbraMessage(file));
        }
    }
}
