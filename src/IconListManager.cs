using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NormeVo
{
    /// <summary>
    /// Keeps one icon per kind of file in an image list, for the attachment list.
    /// </summary>
    public class IconListManager
    {
        private readonly ImageList imageList;
        private readonly Dictionary<string, int> extensionIndex = new Dictionary<string, int>();

        /// <summary>
        /// Manages the icons of the given image list.
        /// </summary>
        public IconListManager(ImageList imageList)
        {
            this.imageList = imageList;
        }

        /// <summary>
        /// Adds the icon of the file's type once per kind and returns its index in the image list.
        /// </summary>
        /// <param name="filePath">a file of that type</param>
        public int AddFileIcon(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLower();
            int index;
            if (!this.extensionIndex.TryGetValue(extension, out index))
            {
                using (Icon icon = Icon.ExtractAssociatedIcon(filePath))
                {
                    this.imageList.Images.Add(icon);
                }
                index = this.imageList.Images.Count - 1;
                this.extensionIndex.Add(extension, index);
            }
            return index;
        }
    }
}
