// Replacement for SevenZipSharp's SevenZipExtractor and ArchiveFileInfo (needs the native 7-Zip library,
// not used here): lists and extracts a Zimbra export (.tgz; also .tar, .zip, .7z) through SharpCompress.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SharpCompress.Archives;
using SharpCompress.Archives.Tar;
using SharpCompress.Common;

namespace SevenZip
{
    /// <summary>
    /// One entry of an archive.
    /// </summary>
    public struct ArchiveFileInfo
    {
        /// <summary>The entry's path in the archive as stored there ('/' between folders; no trailing '/').</summary>
        public string FileName { get; set; }
        /// <summary>The entry's position in ArchiveFileData.</summary>
        public int Index { get; set; }
        /// <summary>Whether the entry is a folder.</summary>
        public bool IsDirectory { get; set; }
    }

    /// <summary>
    /// An open archive whose entries can be listed and extracted.
    /// </summary>
    public class SevenZipExtractor : IDisposable
    {
        private readonly IArchive archive;
        private readonly List<IArchiveEntry> entries;
        private readonly string tarFile;

        /// <summary>
        /// Opens an archive; a gzip'd tar is unpacked to a temporary .tar first. Throws when the file is not an archive.
        /// </summary>
        public SevenZipExtractor(string archivePath)
        {
            IArchive opened = ArchiveFactory.Open(archivePath, null);
            if (opened.Type == ArchiveType.GZip)
            {
                opened.Dispose();
                tarFile = Path.Combine(Path.GetTempPath(), "NormeVo-" + Guid.NewGuid().ToString("N") + ".tar");
                using (FileStream input = File.OpenRead(archivePath))
                using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
                using (FileStream output = File.Create(tarFile))
                {
                    gzip.CopyTo(output);
                }
                if (!TarArchive.IsTarFile(tarFile))
                {
                    File.Delete(tarFile);
                    throw new InvalidDataException("Not a tar archive inside the gzip file: " + archivePath);
                }
                opened = TarArchive.Open(tarFile, null);
            }
            archive = opened;
            entries = archive.Entries.ToList();
            ArchiveFileData = entries.Select((e, i) => new ArchiveFileInfo { FileName = e.Key.TrimEnd('/', '\\'), Index = i, IsDirectory = e.IsDirectory })
                .ToList().AsReadOnly();
        }

        /// <summary>Every entry, folders included, in archive order.</summary>
        public ReadOnlyCollection<ArchiveFileInfo> ArchiveFileData { get; private set; }

        /// <summary>
        /// Writes the entries with these indexes under folder, keeping their archive paths.
        /// </summary>
        public void ExtractFiles(string folder, params int[] indexes)
        {
            foreach (int index in indexes)
            {
                Extract(folder, index);
            }
        }

        /// <summary>
        /// Writes the entries with these archive paths under folder, keeping their archive paths.
        /// </summary>
        public void ExtractFiles(string folder, params string[] fileNames)
        {
            foreach (string fileName in fileNames)
            {
                Extract(folder, Find(fileName));
            }
        }

        /// <summary>
        /// Writes the content of the entry with this archive path to stream.
        /// </summary>
        public void ExtractFile(string fileName, Stream stream)
        {
            lock (archive)
            {
                entries[Find(fileName)].WriteTo(stream, null);
            }
        }

        /// <summary>
        /// Closes the archive and deletes the temporary .tar.
        /// </summary>
        public void Dispose()
        {
            archive.Dispose();
            if (tarFile != null && File.Exists(tarFile))
            {
                File.Delete(tarFile);
            }
        }

        private int Find(string fileName)
        {
            string wanted = fileName.Replace('\\', '/').TrimEnd('/');
            foreach (ArchiveFileInfo info in ArchiveFileData)
            {
                if (info.FileName.Replace('\\', '/') == wanted)
                {
                    return info.Index;
                }
            }
            throw new ArgumentException("No such entry in the archive: " + fileName);
        }

        private void Extract(string folder, int index)
        {
            string root = Path.GetFullPath(folder);
            string target = Path.GetFullPath(Path.Combine(root, ArchiveFileData[index].FileName.Replace('\\', '/').TrimStart('/')));
            if (!target.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
            {
                throw new InvalidDataException("Entry outside the folder: " + ArchiveFileData[index].FileName);
            }
            if (entries[index].IsDirectory)
            {
                Directory.CreateDirectory(target);
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            lock (archive)
            {
                using (FileStream output = File.Create(target))
                {
                    entries[index].WriteTo(output, null);
                }
            }
        }
    }
}
