/*
 * Packs the .txt files of a directory into a password-protected zip with DotNetZip, split into
 * segments of at most 4,608,000 bytes. CompressAllFiles deletes an earlier archive and its
 * segments, then collects the files, optionally only those written at or after a given time. It
 * saves the archive and returns the paths of every file sharing the archive's base name. The
 * singleton is created on first access with that fixed segment size.
 */
using Ionic.Zip;
using Ionic.Zlib;
using System;
using System.Collections.Generic;
using System.IO;

namespace At.Application.Core.Manager
{
    class ZipManager
    {
        private static ZipManager _current;
        private int _maxPackageSize;
        public static ZipManager Current => _current ?? (_current = new ZipManager(4608000));
        private ZipManager(int maxPackageSizeBytes)
        {
            _maxPackageSize = maxPackageSizeBytes;
        }
        /// <summary>
        /// With no files it returns false before saving, so no archive is written. Files are stored
        /// at the archive root without their folder path.
        /// </summary>
        private bool CreateZip(string[] fileNames, string directoryPath, string password, string zipFilePath)
        {
            bool compressSuccessfully = true;
            using (ZipFile zip = new ZipFile(zipFilePath))
            {
                zip.Password = password;
                if (fileNames.Length == 0)
                {
                    return false;
                }
                foreach (string fileName in fileNames)
                {
                    zip.AddFile(Path.Combine(directoryPath, fileName),"");
                }
                zip.CompressionLevel = CompressionLevel.BestCompression;
                // When output exceeds this size, DotNetZip writes a split archive with .z01, .z02
                // and further segments beside the final .zip.
                zip.MaxOutputSegmentSize = _maxPackageSize;
                zip.Save();
            }
            return compressSuccessfully;
        }
        /// <summary>
        /// A null date takes every .txt file; otherwise only files last written at or after that
        /// time are taken. The extension comparison is case-sensitive, and names are returned
        /// without their directory.
        /// </summary>
        private string[] GetFilesModifiedAfter(DateTime? date, string directoryPath)
        {
            List<string> filesName = new List<string>();

            if (Directory.Exists(directoryPath))
            {
                foreach (string filePath in Directory.EnumerateFiles(directoryPath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    if (date != null)
                    {
                        if (fileInfo.LastWriteTime >= date && fileInfo.Extension == ".txt")
                        {
                            filesName.Add(Path.GetFileName(filePath));
                        }
                    }
                    else
                    {
                        if (fileInfo.Extension == ".txt")
                        {
                            filesName.Add(Path.GetFileName(filePath));
                        }
                    }                    
                }
            }
            return filesName.ToArray();
        }
        private void CreateZipWithFilter(string directoryPath, DateTime modifiedStartDate, string password, string zipFilePath)
        {
            using (ZipFile zip = new ZipFile(zipFilePath))
            {
                zip.Password = password;
                // Only the date part is kept, formatted yyyy-MM-dd, so the filter includes every
                // file written from the start of that day.
                string dateFormat = string.Format("{0:D4}-{1:D2}-{2:D2}", modifiedStartDate.Year, modifiedStartDate.Month, modifiedStartDate.Day);
                zip.AddSelectedFiles("mtime>=" + dateFormat, directoryPath, "", false);
                zip.Save();
            }
        }
        /// <summary>
        /// Returns every file in the zip's folder whose name without extension equals the zip's, so
        /// "logs.zip" also matches "logs.z01". Errors are swallowed, and the paths found so far are
        /// returned.
        /// </summary>
        private string[] GetZipFiles(string zipFilePath)
        {
            List<string> zipFiles = new List<string>();
            try
            {
                var directoryPath = Path.GetDirectoryName(zipFilePath);
                var targetName = Path.GetFileNameWithoutExtension(zipFilePath);
                if (Directory.Exists(directoryPath))
                {
                    foreach (string filePath in Directory.EnumerateFiles(directoryPath))
                    {
                        if (Path.GetFileNameWithoutExtension(filePath) == targetName)
                        {
                            zipFiles.Add(filePath);
                        }
                    }
                }
                return zipFiles.ToArray();
            }
            catch (Exception)
            {
            }
            return zipFiles.ToArray();            
        }

        /// <summary>
        /// zipFileName is combined with directoryPath, so the archive is written inside the folder
        /// it packs. Returns an empty array when there is nothing to pack.
        /// </summary>
        public string[] CompressAllFiles(string directoryPath, string zipFileName, string password, DateTime? modifiedAfter)
        {
            string[] zipFilesNames = new string[0];
            var zipFilePath = Path.Combine(directoryPath, zipFileName);
            var zipFiles = GetZipFiles(zipFilePath);
            // Deleting earlier archives first keeps stale segments out of the returned list.
            if (zipFiles != null)
            {
                foreach (var item in zipFiles)
                {
                    if (File.Exists(item))
                    {
                        File.Delete(item);
                    }
                }
            }            
            var fileNames = GetFilesModifiedAfter(modifiedAfter, directoryPath);
            if (CreateZip(fileNames, directoryPath, password, zipFilePath))
            {
                zipFilesNames = GetZipFiles(zipFilePath);
            }
            return zipFilesNames;
        }
    }
}
