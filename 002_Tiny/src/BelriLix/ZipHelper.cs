/*
 * Creates zip archives from one or several files, and extracts zip archives into a folder either
 * in one call or as a Unity coroutine. Writing goes through one ZipOutputStream from
 * GetZipStreamWriter. The private ZipFile adds each entry and shares a single Crc32 between files,
 * and the public callers finish and close the stream. Extraction reads entries in order, uses
 * IsInsideFolder to drop any entry whose path leaves the target folder, and copies each file in
 * 2048-byte chunks. An optional password encrypts on write and decrypts on read.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using System;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Lzw;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace BelriLix
{
    public class ZipHelper
    {
        // 取得文件压缩流
        private static ZipOutputStream GetZipStreamWriter(string zipedFile, int level = 5, string password = "")
        {
            ZipOutputStream result;
            // File.Create makes or truncates zipedFile, so an existing archive at that path is
            // replaced before any source file is checked.
            ZipOutputStream outputStream = new ZipOutputStream(File.Create(zipedFile));

            // level is SharpZipLib's deflate level, 0 (store only) to 9 (smallest).
            outputStream.SetLevel(Convert.ToInt32(level));
            // An empty password leaves the archive unencrypted.
            if (!string.IsNullOrEmpty(password))
                outputStream.Password = password;

            result = outputStream;

            return result;
        }
        // 压缩文件（私有方法）
        private static bool ZipFile(ZipOutputStream zipStream, Crc32 c32, string fileToZip)
        {
            bool result;
            // A missing source returns false without touching the stream, leaving the caller to
            // decide how to end the archive.
            if (!File.Exists(fileToZip))
            {
                result = false;
            }
            else
            {
                FileStream streamToZip = File.OpenRead(fileToZip);
                {
                    // The whole file is read into one buffer; the Size and CRC set on the entry
                    // below are both taken from this buffer.
                    byte[] buffer = new byte[streamToZip.Length];
                    streamToZip.Read(buffer, 0, buffer.Length);

                    streamToZip.Close();
                    // Reset is needed because ZipFiles passes one Crc32 for every file; without it
                    // each CRC would include the previous files' bytes.
                    c32.Reset();

                    c32.Update(buffer);

                    // Only the file name is stored, so two sources with the same name in different
                    // folders give two entries with the same name.
                    ZipEntry entry = new ZipEntry(Path.GetFileName(fileToZip));

                    entry.DateTime = DateTime.Now;
                    entry.Size = buffer.Length;
                    entry.Crc = c32.Value;

                    // PutNextEntry writes the entry header, so it must come before Write for the
                    // bytes to belong to this entry.
                    zipStream.PutNextEntry(entry);
                    zipStream.Write(buffer, 0, buffer.Length); // 把文件写到输出流中来
                }

                result = true;
            }
            return result;
        }

        // 压缩文件
        public static bool ZipFile(string fileToZip, string zipedFile, int level = 5, string password = "")
        {
            bool result;
            // The archive is created before fileToZip is checked, so zipedFile is created or
            // truncated even when false is returned.
            ZipOutputStream zipStream = GetZipStreamWriter(zipedFile, level, password);
            Crc32 crc32 = new Crc32();

            bool zipped;
            try
            {
                zipped = ZipFile(zipStream, crc32, fileToZip);
            }
            catch
            {
                zipStream.Close();
                throw;
            }
            if (zipped)
            {
                zipStream.Finish();

                zipStream.Close();
                result = true;
            }
            else
            {
                zipStream.Close();
                result = false;
            }
            return result;
        }

        // 压缩文件
        public static bool ZipFiles(string[] filesToZip, string zipedFile, int level = 5, string password = "")
        {
            ZipOutputStream zipStream = GetZipStreamWriter(zipedFile, level, password);

            bool result;
            Crc32 crc32 = new Crc32();

            // The first missing path stops the loop and returns false with earlier files already
            // written; for a, b, c with b missing, the archive holds only a.
            try
            {
                for (int i = 0; i < filesToZip.Length; i++)
                {
                    string fileToZip = filesToZip[i];
                    if (!File.Exists(fileToZip))
                    {
                        zipStream.Finish();

                        zipStream.Close();
                        return false;
                    }
                    else
                        ZipFile(zipStream, crc32, fileToZip);
                }
            }
            catch
            {
                zipStream.Close();
                throw;
            }

            zipStream.Finish();

            zipStream.Close();
            result = true;
            return result;
        }

        // 判断路径是否位于目标文件夹内
        private static bool IsInsideFolder(string folder, string path)
        {
            // Both paths are made absolute and end in exactly one separator, so C:/out does not
            // match C:/outside and the folder itself counts as inside; an empty folder means the
            // current directory.
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder).TrimEnd(separators) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path).TrimEnd(separators) + Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.Ordinal);
        }

        // 一次性解压
        public static bool UnZip(string fileToUnZip, string zipedFloder, string password = "")
        {
            using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(fileToUnZip)))
            {
                if (!Directory.Exists(zipedFloder))
                {
                    // Created before any entry is read, so entries that sit at the archive root
                    // have a folder to go into.
                    Directory.CreateDirectory(zipedFloder);
                }

                if (!string.IsNullOrEmpty(password))
                {
                    zipStream.Password = password;
                }

                ZipEntry item;
                while ((item = zipStream.GetNextEntry()) != null)
                {
                    // An entry img/a.png gives directory img and is written to
                    // zipedFloder/img/a.png; a root entry gives an empty directory and lands in
                    // zipedFloder itself.
                    string dircetoryName = Path.GetDirectoryName(item.Name);
                    string newDirectory = zipedFloder + "/" + dircetoryName;
                    // Entries whose directory resolves outside zipedFloder, for example
                    // ../x/a.txt, are skipped rather than extracted.
                    if (!IsInsideFolder(zipedFloder, newDirectory))
                    {
                        continue;
                    }
                    if (!Directory.Exists(newDirectory))
                    {
                        Directory.CreateDirectory(newDirectory);
                    }

                    string fileName = Path.GetFileName(item.Name);
                    // Directory entries such as img/ have an empty file name and stop here after
                    // their folder was made; the second test repeats the containment check on the
                    // full file path.
                    if (string.IsNullOrEmpty(fileName) || !IsInsideFolder(zipedFloder, newDirectory + "/" + fileName))
                    {
                        continue;
                    }
                    using (FileStream streamWriter = File.Create(newDirectory + "/" + fileName))
                    {
                        int offset = 2048;
                        byte[] bufferTmp = new byte[offset];

                        while (true)
                        {
                            // Read returns the number of bytes of the current entry just
                            // decompressed and 0 at the entry's end, which ends the copy; only
                            // that count is written, so a short last chunk is not padded.
                            offset = zipStream.Read(bufferTmp, 0, bufferTmp.Length);
                            if (offset > 0)
                            {
                                streamWriter.Write(bufferTmp, 0, offset);
                            }
                            else
                            {
                                break;
                            }
                        }

                        streamWriter.Close();
                        streamWriter.Dispose();
                    }
                }
                zipStream.Close();
            }
            // Returns true whenever the loop completes; failures such as a missing archive surface
            // as exceptions, not as false.
            return true;
        }


        // 异步解压Coroutine
        public static IEnumerator UnZipAsync(string fileToUnZip, string zipedFloder, string password = "")
        {
            // Same extraction as UnZip, but as an iterator that a caller such as StartCoroutine
            // must drive; skipped entries continue before the yield, so only extracted files cost
            // a step.
            using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(fileToUnZip)))
            {
                if (!Directory.Exists(zipedFloder))
                {
                    Directory.CreateDirectory(zipedFloder);
                }

                if (!string.IsNullOrEmpty(password))
                {
                    zipStream.Password = password;
                }

                ZipEntry item;
                while ((item = zipStream.GetNextEntry()) != null)
                {
                    string dircetoryName = Path.GetDirectoryName(item.Name);
                    string newDirectory = zipedFloder + "/" + dircetoryName;
                    if (!IsInsideFolder(zipedFloder, newDirectory))
                    {
                        continue;
                    }
                    if (!Directory.Exists(newDirectory))
                    {
                        Directory.CreateDirectory(newDirectory);
                    }

                    string fileName = Path.GetFileName(item.Name);
                    if (string.IsNullOrEmpty(fileName) || !IsInsideFolder(zipedFloder, newDirectory + "/" + fileName))
                    {
                        continue;
                    }

                    using (FileStream streamWriter = File.Create(newDirectory + "/" + fileName))
                    {
                        int offset = 2048;
                        byte[] bufferTmp = new byte[offset];

                        while (true)
                        {
                            offset = zipStream.Read(bufferTmp, 0, bufferTmp.Length);
                            if (offset > 0)
                            {
                                streamWriter.Write(bufferTmp, 0, offset);
                            }
                            else
                            {
                                break;
                            }
                        }

                        streamWriter.Close();
                        streamWriter.Dispose();
                    }
                    // The yield comes after the file's using block has closed it, so no entry is
                    // left half-written between steps.
                    yield return 0;
                }
                zipStream.Close();
            }
        }
    }
}
