/*
 * Static file utilities for a Unity project. They copy a source fetched through WWW into local
 * storage, write byte arrays whole or in chunks with progress callbacks, and hash and compare
 * files with MD5. They also build and update XML resource manifests, zip single files, file lists
 * and folder trees, and extract zip archives. Extraction checks that each entry stays inside the
 * target folder. The coroutine methods return IEnumerator and must be driven by a Unity coroutine
 * runner; the others run synchronously. The chunked writers pass every chunk to the private
 * WriteFile overload, which logs a write error and returns false instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using UnityEngine;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace MonoEngine.FileTool
{
    public class FileHelper
    {
        /// <summary>
        /// 直接复制文件（StreamingAssets到ｐｅｒｓｉｓｔｅｎｔＤａｔａＰａｔｈ）
        /// </summary>
        /// <param name="sourcePath">源头</param>
        /// <param name="_targetPath">目标</param>
        /// <returns></returns>
        public static IEnumerator CopyToPersistentDataPath(string sourcePath, string _targetPath)
        {
            // A target with no extension is treated as a folder and created if missing. A path
            // like "a/b.txt" skips this step, and WriteFile(byte[], string) creates its parent
            // folder instead.
            string extension = Path.GetExtension(_targetPath);
            Debug.Log("开始复制文件,原始路径：" + sourcePath + ",目标路径：" + _targetPath);
            //判断目标是不是一个文件夹
            if (extension == "" && !Directory.Exists(_targetPath))
            {
                Directory.CreateDirectory(_targetPath);
            }
            // WWW loads the source through Unity's loader, and yielding it suspends the coroutine
            // until the request finishes.
            WWW www = new WWW(sourcePath);
            yield return www;
            // On any error message the coroutine logs it and ends without writing anything.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(www.error);
                yield break;
            }
            if (www.isDone)
            {
                // The whole payload is taken as one array and written in a single call. That call
                // replaces any existing file and creates missing parent folders.
                var _data = www.bytes;
                // 存到沙盒文件夹
                bool isWrite = WriteFile(_data, _targetPath);
                if (!isWrite)
                {
                    Debug.LogError("文件复制失败,目标路径：" + _targetPath);
                    yield break;
                }
                www.Dispose();
            }
            Debug.Log("文件复制成功,目标路径：" + _targetPath);
        }
        /// <summary>
        ///  获取文件夹下所有文件名
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static ArrayList GetAllFileInDirectory(DirectoryInfo dir)
        {
            // Bare file names with no directory part are collected depth-first: this folder's
            // files first, then each subfolder's list appended. Names repeated in different
            // folders appear more than once.
            ArrayList myArrayDir = new ArrayList();
            foreach (FileInfo file in dir.GetFiles())
            {
                myArrayDir.Add(file.Name);
            }
            foreach (DirectoryInfo direct in dir.GetDirectories())
            {
                myArrayDir.AddRange(GetAllFileInDirectory(direct));
            }
            return myArrayDir;
        }
        public static bool CopyFile(string fromPath, string toPath, int eachReadLength)
        {
            // An existing target is deleted first. ReadOnly is cleared beforehand because deleting
            // a read-only file throws. The flag is tested on the enum's string form, so it matches
            // whenever ReadOnly is one of several flags.
            if (File.Exists(toPath))
            {
                FileInfo fi = new FileInfo(toPath);
                if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                {
                    fi.Attributes = FileAttributes.Normal;
                }
                File.Delete(toPath);
            }

            FileStream fromStream = new FileStream(fromPath, FileMode.Open, FileAccess.Read);
            FileStream toStream = new FileStream(toPath, FileMode.OpenOrCreate, FileAccess.Write);
            int theReadLength = 0;
            // Sources longer than one chunk are copied in eachReadLength pieces, the rest in one
            // buffer. Example: a 10-byte source with chunk 4 loops while copied <= 6, copying
            // bytes 0–3 and 4–7. The remainder step then copies the last 2.
            if (eachReadLength < fromStream.Length)
            {
                byte[] readData = new byte[eachReadLength];
                long allReadLength = 0;
                while (allReadLength <= fromStream.Length - eachReadLength)
                {
                    theReadLength = fromStream.Read(readData, 0, eachReadLength);
                    fromStream.Flush();
                    toStream.Write(readData, 0, eachReadLength);
                    toStream.Flush();
                    // The write position is kept level with the read position after each chunk.
                    toStream.Position = fromStream.Position;
                    allReadLength += theReadLength;
                }
                // This is what is left after the whole chunks and is smaller than eachReadLength,
                // so the int cast fits. With 8 bytes and chunk 4 the loop copies both chunks and
                // this is 0.
                int lastReadLength = (int)(fromStream.Length - allReadLength);
                theReadLength = fromStream.Read(readData, 0, lastReadLength);
                fromStream.Flush();
                toStream.Write(readData, 0, lastReadLength);
                toStream.Flush();
            }
            else
            {
                // When the file fits in one chunk, the buffer is sized to the whole stream and
                // filled by a single Read.
                byte[] readData = new byte[fromStream.Length];
                fromStream.Read(readData, 0, readData.Length);
                fromStream.Flush();
                toStream.Write(readData, 0, readData.Length);
                toStream.Flush();
            }
            fromStream.Close();
            toStream.Close();

            // True comes back whenever no exception was thrown; failures to open, read or write
            // surface as exceptions.
            return true;
        }

        /// <summary>
        /// 协程写入文件
        /// </summary>
        /// <param name="pReadByte">要写入的数据</param>
        /// <param name="writeLength">每次写入大小</param>
        /// <param name="fileName">写入路径</param>
        /// <param name="backProgress">回调进度</param>
        /// <returns></returns>
        public static IEnumerator WriteFile(byte[] pReadByte, int writeLength, string fileName, Action<float> backProgress)
        {
            // The old file is removed first so that its leftover bytes can't trail the new
            // content.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            FileStream pFileStream = new FileStream(fileName, FileMode.OpenOrCreate);
            // count is the number of whole chunks, and the loop makes count + 1 passes, the last
            // writing the remainder. Example: 10 bytes with writeLength 4 gives count 2. Passes
            // write 4 bytes at 0, 4 bytes at 4, then 10 % 4 = 2 bytes at 8, reporting progress 0,
            // 0.4 and 0.8. There is no yield return, so all writing happens during the
            // enumerator's first step.
            int count = (pReadByte.Length / writeLength);
            for (int i = 0; i <= count; i++)
            {
                // A payload no longer than one chunk is written whole on the first pass and
                // reports progress 0. When its length equals writeLength, the final pass then
                // writes 0 bytes.
                if (i == 0 && pReadByte.Length <= writeLength)
                {
                    backProgress(0f / pReadByte.Length);
                    bool isWrite = WriteFile(pReadByte, 0, pReadByte.Length, pFileStream);
                    // If a chunk write fails, the stream is closed and the coroutine ends, leaving
                    // whatever was already written on disk.
                    if (!isWrite)
                    {
                        pFileStream.Close();
                        yield break;
                    }
                }
                else if (i == count)
                {
                    bool isWrite = WriteFile(pReadByte, i * writeLength, (int)(pReadByte.Length % writeLength), pFileStream);
                    if (!isWrite)
                    {
                        pFileStream.Close();
                        yield break;
                    }
                    backProgress((float)i * writeLength / pReadByte.Length);
                }
                else
                {
                    bool isWrite = WriteFile(pReadByte, i * writeLength, writeLength, pFileStream);
                    if (!isWrite)
                    {
                        pFileStream.Close();
                        yield break;
                    }
                    backProgress((float)i * writeLength / pReadByte.Length);
                }
            }
            if (pFileStream != null)
            {
                pFileStream.Close();
            }
        }

        /// <summary>
        /// 不用协程，分批次写入文件
        /// </summary>
        /// <param name="pReadByte">要写入的数据</param>
        /// <param name="writeLength">每次写入大小</param>
        /// <param name="fileName">写入路径</param>
        /// <param name="backProgress">回调进度</param>
        /// <returns></returns>
        public static bool WriteFileSubsection(byte[] pReadByte, int writeLength, string fileName, Action<float> backProgress = null)
        {
            // Same chunk arithmetic as the coroutine version, but run directly. Here the
            // single-chunk case breaks out after writing, so that payload is written exactly once.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            FileStream pFileStream = null;
            // Exceptions from opening the stream or from the chunk count are logged and turn into
            // false; for example, writeLength 0 raises DivideByZeroException. The finally block
            // closes the stream on every path.
            try
            {
                Debug.Log("总长度：" + pReadByte.Length);
                pFileStream = new FileStream(fileName, FileMode.OpenOrCreate);
                int count = (pReadByte.Length / writeLength);
                for (int i = 0; i <= count; i++)
                {
                    if (i == 0 && pReadByte.Length <= writeLength)
                    {
                        WriteFile(pReadByte, 0, pReadByte.Length, pFileStream);
                        if (backProgress != null)
                        {
                            backProgress(0f / pReadByte.Length);
                        }
                        break;
                    }
                    else if (i == count)
                    {
                        WriteFile(pReadByte, i * writeLength, (int)(pReadByte.Length % writeLength), pFileStream);
                        if (backProgress != null)
                        {
                            backProgress((float)i * writeLength / pReadByte.Length);
                        }
                    }
                    else
                    {
                        WriteFile(pReadByte, i * writeLength, writeLength, pFileStream);
                        if (backProgress != null)
                        {
                            backProgress((float)i * writeLength / pReadByte.Length);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return false;
            }
            finally
            {
                if (pFileStream != null)
                {
                    pFileStream.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// 直接写入文件
        /// </summary>
        /// <param name="pReadByte">要写入的数据</param>
        /// <param name="fileName">写入路径</param>
        /// <returns></returns>
        public static bool WriteFile(byte[] pReadByte, string fileName)
        {
            // Any existing file is replaced, and a missing parent folder is created, before all
            // bytes are written in one call.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            if (!Directory.Exists(Path.GetDirectoryName(fileName)))
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            FileStream pFileStream = null;
            // Any exception while opening or writing gives false. The finally block still closes a
            // stream that was opened.
            try
            {
                pFileStream = new FileStream(fileName, FileMode.OpenOrCreate);
                pFileStream.Write(pReadByte, 0, pReadByte.Length);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (pFileStream != null)
                    pFileStream.Close();
            }
            return true;
        }
        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="pReadByte">要写入的数据</param>
        /// <param name="writeFilePs">写入位置</param>
        /// <param name="writeFileLenght">写入数据长度</param>
        /// <param name="pFileStream">文件编辑</param>
        /// <returns></returns>
        static bool WriteFile(byte[] pReadByte, int writeFilePs, int writeFileLenght, FileStream pFileStream)
        {
                // Writes writeFileLenght bytes starting at offset writeFilePs into the stream at
                // its current position. Callers must pass chunks in order, because the position
                // advances with each write.
                try
                {
                    pFileStream.Write(pReadByte, writeFilePs, writeFileLenght);
                }
            catch(Exception e)
            {
                Debug.LogError(e.Message);
                return false;
                }
            return true;
        }
        /// <summary>
        /// 获取文件MD5
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        public static string GetMD5HashFromFile(string fileName)
        {
            try
            {
                // The hash is computed over the whole stream. Each of its 16 bytes becomes two
                // lowercase hex digits, so the result is a 32-character string.
                FileStream file = new FileStream(fileName, FileMode.Open);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    // "x2" zero-pads each byte, so 0x0a becomes "0a" and every string has the same
                    // length.
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing or locked file, is rethrown as a plain Exception
                // carrying the original message.
                throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
            }
        }

        /// <summary>
        /// 比较文件md5
        /// </summary>
        /// <param name="fromPath"></param>
        /// <param name="toPath"></param>
        /// <returns></returns>
        public static bool CompareMD5(string fromPath, string toPath)
        {
            // Both files must exist, because hashing either missing file throws.
            string fromStr = GetMD5HashFromFile(fromPath);
            var toStr = GetMD5HashFromFile(toPath);
            return fromStr == toStr;
        }
        /// <summary>
        /// //比较文件，如果MD5不相同则删除
        /// </summary>
        /// <param name="path"></param>
        /// <param name="targetPath"></param>
        public static void CompareFile(string path, string targetPath)
        {
            bool isHotUpdate = false;
            string backError = "";
            // isHotUpdate is set only when the target already exists with the same hash; then
            // nothing is copied. A target with a different hash is deleted. In that case, or when
            // no target exists, the file is copied through FileOperateProxy.CopyFile, with
            // backError passed by reference.
            if (File.Exists(targetPath))
            {
                if (CompareMD5(path, targetPath))
                {
                    isHotUpdate = true;
                }
                else
                {
                    File.Delete(targetPath);
                }
            }
            if (!isHotUpdate)
            {
                FileOperateProxy.CopyFile(path, targetPath, true, true, false, ref backError);
            }
        }
        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="sFileFullName"></param>
        /// <returns></returns>
        public static string GetFileSize(string sFileFullName)
        {
            double dFileLen;
            dFileLen = new FileInfo(sFileFullName).Length;
            string[] sUnits = { "B", "KB", "MB", "GB" };
            int i = 0;
            // The size is divided by 1024 until it drops below 1024 or reaches GB. Example:
            // 1,572,864 bytes becomes 1536 KB, then 1.5, giving "1.5 MB". Sizes beyond the GB
            // range stay in GB, such as "2048 GB".
            while (dFileLen >= 1024 && i + 1 < sUnits.Length)
            {
                ++i;
                dFileLen /= 1024;
            }
            return string.Format("{0:0.##} {1}", dFileLen, sUnits[i]);

        }
        /// <summary>
        /// 创建xml清单
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="infoDic">附件信息</param>
        /// <returns></returns>
        public static bool CreatXml(string path, Dictionary<string, string> infoDic = null)
        {
            // Builds a new document with a declaration and an empty root and saves it over path.
            // With a dictionary, one item element gets one attribute per entry; a null dictionary
            // saves the root alone.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
                XmlElement rootEle = xmlDoc.CreateElement("root");
                xmlDoc.AppendChild(rootEle);
                if (infoDic == null)
                {
                    xmlDoc.Save(path);
                    return true;
                }
                XmlElement itemEle = xmlDoc.CreateElement("item");
                foreach (KeyValuePair<string, string> kv in infoDic)
                {
                    itemEle.SetAttribute(kv.Key, kv.Value);
                }
                rootEle.AppendChild(itemEle);
                xmlDoc.Save(path);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("Xml创建错误！" + e.Message);
                return false;
            }
        }
        /// <summary>
        /// 写入xml
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="infoDic">信息内容</param>
        /// <returns></returns>
        public static bool WriteXml(string path, Dictionary<string, string> infoDic)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A missing file starts a fresh document and an existing one is loaded. Each call
                // appends a new item, so repeated calls with identical data add duplicate items.
                if (!File.Exists(path))
                {
                    xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
                    XmlElement rootEle = xmlDoc.CreateElement("root");
                    xmlDoc.AppendChild(rootEle);
                }
                else
                {
                    xmlDoc.Load(path);
                }

                // The loaded file's top element must be named root. Otherwise rootNode is null,
                // the resulting exception is caught, and the method returns false.
                XmlNode rootNode = xmlDoc.SelectSingleNode("root");
                XmlElement itemEle = xmlDoc.CreateElement("item");
                rootNode.AppendChild(itemEle);
                foreach (KeyValuePair<string, string> kv in infoDic)
                {
                    itemEle.SetAttribute(kv.Key, kv.Value);
                }
                xmlDoc.Save(path);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
            return true;
        }
        #region 
        /// <summary>
        /// 创建资源文件信息avatar.xml
        /// </summary>
        /// <param name="path"></param>
        public static void CreatResXml(string path)
        {
            // Writes a new manifest over path whose first item is a header row. Its ResName, Md5
            // and FileSize attributes hold descriptive labels rather than data.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            XmlElement rootEle = xmlDoc.CreateElement("root");
            xmlDoc.AppendChild(rootEle);
            XmlElement itemEle = xmlDoc.CreateElement("item");
            itemEle.SetAttribute("ResName", "资源名字");
            itemEle.SetAttribute("Md5", "Md5文件校验值");
            itemEle.SetAttribute("FileSize", "文件大小（单位KB）");
            rootEle.AppendChild(itemEle);
            xmlDoc.Save(path);
        }

        /// <summary>
        /// 更新并书写资源清单
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="resName">资源名字</param>
        /// <param name="md5">资源的MD5</param>
        /// <param name="fileSize">资源文件大小</param>
        /// <returns></returns>
        public static bool WriteResXml(string path, string resName, string md5, string fileSize)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The manifest must already exist, for example from CreatResXml, or Load throws
                // and the error is only logged.
                xmlDoc.Load(path);
                XmlElement rootEle = xmlDoc.SelectSingleNode("root") as XmlElement;
                XmlNodeList xmlNodeList = xmlDoc.SelectNodes("root/item");
                foreach (XmlElement xe in xmlNodeList)
                {
                    // The first item whose ResName matches is updated in place, saved, and the
                    // method returns without adding anything.
                    if (xe.GetAttribute("ResName") == resName)
                    {
                        xe.SetAttribute("ResName", resName);
                        xe.SetAttribute("Md5", md5);
                        xe.SetAttribute("FileSize", fileSize);
                        Debug.LogWarning("更新资源文件信息");
                        xmlDoc.Save(path);
                        return true;
                    }
                }

                // No item matched, so a new one is added. Appending the same node a second time
                // only moves it to the end, so exactly one item is added.
                XmlElement itemEle = xmlDoc.CreateElement("item");
                rootEle.AppendChild(itemEle);
                itemEle.SetAttribute("ResName", resName);
                itemEle.SetAttribute("Md5", md5);
                itemEle.SetAttribute("FileSize", fileSize);
                //添加到Root节点下
                rootEle.AppendChild(itemEle);
                Debug.LogWarning("生成新的资源信息");
                xmlDoc.Save(path);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
            return true;
        }
        #endregion

        #region  GZIP

        /// <summary>
        /// 使用Zip压缩单个文件
        /// </summary>
        /// <param name="file">文件</param>
        /// <param name="GzipFileName">压缩包的名字</param>
        /// <param name="CompressionLevel">压缩率0(无压缩),9(压缩率最高)</param>
        /// <param name="deleteFile"> 是否删除文件</param>
        public static void GZipCompressFile(FileInfo file, string GzipFileName, int CompressionLevel, bool deleteFile)
        {
            // File.Create makes a new archive or truncates an existing one.
            ZipOutputStream ZipOutStream = new ZipOutputStream(File.Create(GzipFileName));
            try
            {
                Debug.Log("压缩进度：" + ZipOutStream.Position + "，文件总大小：" + new FileInfo(GzipFileName).Length);
                ZipOutStream.SetLevel(CompressionLevel);
                FileStream fs = file.Open(FileMode.Open, FileAccess.ReadWrite);
                byte[] buffer = new byte[2048];
                int sourceBytes = 2048;

                // The entry is named by the file name alone, so the archive has no folder
                // structure. Its timestamp is the earlier of the creation and last-write times.
                ZipEntry entry = new ZipEntry(System.IO.Path.GetFileName(file.Name));
                entry.DateTime = file.CreationTime > file.LastWriteTime ? file.LastWriteTime : file.CreationTime;
                ZipOutStream.PutNextEntry(entry);

                // The file is streamed in 2048-byte reads until Read returns 0.
                while (true)
                {
                    sourceBytes = fs.Read(buffer, 0, sourceBytes);
                    if (sourceBytes <= 0)
                        break;
                    ZipOutStream.Write(buffer, 0, sourceBytes);
                }
                fs.Close();
                if (deleteFile)
                    file.Delete();//删除源文件
            }
            finally
            {
                // The finally block finishes the zip structure and closes the output even when
                // reading the source failed.
                ZipOutStream.Finish();
                ZipOutStream.Close();
            }
        }

        /// <summary>
        /// 压缩多个文件
        /// </summary>
        /// <param name="fileNames"></param>
        /// <param name="GzipFileName"></param>
        /// <param name="CompressionLevel"></param>
        /// <param name="deleteFile"></param>
        public static void GZipCompressFileList(List<FileInfo> fileNames, string GzipFileName, int CompressionLevel, bool deleteFile)
        {
            ZipOutputStream ZipOutStream = new ZipOutputStream(File.Create(GzipFileName));
            try
            {
                Debug.Log("解压进度：" + ZipOutStream.Position + "，文件总大小：" + new FileInfo(GzipFileName).Length);
                ZipOutStream.SetLevel(CompressionLevel);
                // Files are added in list order under bare names.
                foreach (FileInfo fileName in fileNames)
                {
                    FileStream fs = null;
                    try
                    {
                        // A file that can't be opened is skipped. It gets no entry and is not
                        // deleted.
                        fs = fileName.Open(FileMode.Open, FileAccess.ReadWrite);
                    }
                    catch
                    { continue; }
                    byte[] buffer = new byte[2048];
                    int sourceBytes = 2048;

                    ZipEntry entry = new ZipEntry(System.IO.Path.GetFileName(fileName.Name));
                    entry.DateTime = fileName.CreationTime > fileName.LastWriteTime ? fileName.LastWriteTime : fileName.CreationTime;

                    ZipOutStream.PutNextEntry(entry);

                    while (true)
                    {
                        sourceBytes = fs.Read(buffer, 0, sourceBytes);
                        if (sourceBytes <= 0)
                            break;
                        ZipOutStream.Write(buffer, 0, sourceBytes);
                    }
                    fs.Close();
                    if (deleteFile)
                        fileName.Delete();//删除源文件
                }
            }
            finally
            {
                ZipOutStream.Finish();
                ZipOutStream.Close();
            }
        }

        /// <summary>
        /// 使用Zip压缩目录
        /// </summary>
        /// <param name="dirPath">文件目录</param>
        /// <param name="GzipFileName">压缩包的名字</param>
        /// <param name="CompressionLevel">压缩率0(无压缩),9(压缩率最高)</param>
        /// <param name="deleteDir"> 是否删除文件夹</param>
        public static void GZipCompressDirectory(string dirPath, string GzipFileName, int CompressionLevel, bool deleteDir)
        {
            // An empty archive name puts the archive next to the folder, named after it. For
            // example, folder "data/res" gives "res.zip" inside "data".
            if (GzipFileName == string.Empty)
            {
                GzipFileName = Path.GetFileName(dirPath);
                GzipFileName = Path.Combine(Path.GetDirectoryName(dirPath), GzipFileName + ".zip");
            }
            // The using block closes the archive before any deletion of the source folder below.
            using (ZipOutputStream ZipOutStream = new ZipOutputStream(File.Create(GzipFileName)))
            {
                ZipOutStream.SetLevel(CompressionLevel);
                Crc32 crc32 = new Crc32();//用于验证文件完整性
                foreach (var item in GetAllFies(dirPath))
                {
                    // The test is on the full path, so Unity .meta files are skipped, and so is
                    // any path containing ".meta" anywhere.
                    if (!item.Key.Contains(".meta"))
                    {
                        FileStream fs = File.OpenRead(item.Key.ToString());
                        //创建缓冲区
                        byte[] buffer=new byte[fs.Length];
                        fs.Read(buffer, 0, buffer.Length);
                        // The entry name is the full path with dirPath's length cut off, which
                        // assumes dirPath has the same form as FileInfo.FullName. For example,
                        // dirPath "D:/res" and file "D:/res/a/b.png" give "/a/b.png".
                        ZipEntry entry = new ZipEntry(item.Key.Substring(dirPath.Length));
                        entry.DateTime = item.Value;
                        entry.Size = fs.Length;

                        fs.Close();
                        // The CRC is reset for each file, so it covers only that file's bytes.
                        crc32.Reset();
                        crc32.Update(buffer);
                        entry.Crc = crc32.Value;
                        ZipOutStream.PutNextEntry(entry);
                        ZipOutStream.Write(buffer, 0, buffer.Length);
                    }
                }
            }
            // The folder is deleted only after the archive has been closed.
            if (deleteDir)
            {
                Directory.Delete(dirPath, true);
            }
        }
        private static Dictionary<string, System.DateTime> GetAllFies(string dir)//将该文件目录下面的所有文件保存（遍历） 
        {
            // Keys are full paths and values are last-write times. The top folder's files are
            // added first, then every subfolder recursively. A missing folder throws
            // FileNotFoundException.
            Dictionary<string, System.DateTime> fileList = new Dictionary<string, DateTime>();   //文件一维列表
            DirectoryInfo fileDir = new DirectoryInfo(dir);        //文件目录
            if (!fileDir.Exists)
            {
                throw new FileNotFoundException("目录:" + fileDir.FullName + "没有找到!");
            }
            GetAllDirFiles(fileDir, fileList);                                 //获取目录文件
            GetAllDirsFiles(fileDir.GetDirectories(), fileList);
            return fileList;
        }
        private static void GetAllDirsFiles(DirectoryInfo[] dirs, Dictionary<string, System.DateTime> filesList)
        {
            foreach (DirectoryInfo dir in dirs)
            {
                foreach (FileInfo file in dir.GetFiles("*.*"))                      //添加文件.GetFiles方法可以得到文件的完全路径
                {
                    filesList.Add(file.FullName, file.LastWriteTime);
                }
                GetAllDirsFiles(dir.GetDirectories(), filesList);
            }
        }
        private static void GetAllDirFiles(DirectoryInfo dir, Dictionary<string, System.DateTime> filesList)
        {
            foreach (FileInfo file in dir.GetFiles("*.*"))                      //添加文件
            { filesList.Add(file.FullName, file.LastWriteTime); }
        }
        private static bool IsInsideDirectory(string baseDir, string path)
        {
            // Both paths are resolved to full form, resolving ".." segments. The root gets exactly
            // one trailing separator, so "C:/out" does not accept "C:/out2/x". The comparison
            // ignores case, and an entry such as "../x.txt" resolves outside the root and fails
            // the test.
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 协程异步解压
        /// </summary>
        /// <param name="sourcePath">原始路径</param>
        /// <param name="targetPath">解压目标路径</param>
        /// <returns></returns>
        public static IEnumerator DeCompressZip(string sourcePath,string targetPath)
        {
            Debug.Log("开始解压压缩包,原始路径"+ sourcePath);
            // The target folder is created here, so extraction always has a place to write.
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }
            // Extraction runs synchronously within the coroutine's first step. If it fails, the
            // completion log is skipped.
            bool isDeCom=GZipDecompress(sourcePath,targetPath);
            if (!isDeCom)
            {
                yield break;
            }
            Debug.Log("压缩包解压完成,目标路径" + targetPath);
        }
        /// <summary>
        /// 解压一个zip文件
        /// </summary>
        /// <param name="zipedFile">需要解压的zip文件绝对路径</param>
        /// <param name="strDirectory">解压到的目录</param>
        /// <param name="level">压缩级别</param>
        /// <param name="progressCall">解压进度回调</param>
        /// <returns>解压是否成功</returns>
        public static bool GZipDecompress(string zipedFile, string strDirectory, int level = 1, Action<long, long, string> progressCall = null)
        {
            if (!File.Exists(zipedFile))
            {
                Debug.LogError("文件不存在" + zipedFile);
                return false;
            }
            if (!Directory.Exists(strDirectory))
            {
                Directory.CreateDirectory(strDirectory);
            }

            // totalLength is the archive's byte length. Progress compares it with the read
            // position of the compressed input stream.
            long totalLength = File.ReadAllBytes(zipedFile).Length;
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipedFile)))
            {
                ZipEntry theEntry;

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName = "";
                    // Backslashes are turned into slashes and a leading "/" is added, so
                    // directoryName starts with a separator and can be appended straight to
                    // strDirectory. For example, "img\a.png" becomes "/img/a.png".
                    string pathToZip = "/" + theEntry.Name.Replace("\\", "/");
                    directoryName = Path.GetDirectoryName(pathToZip);

                    // The test is true for any string, so a separator is always appended before
                    // the file name.
                    if (directoryName != "" || directoryName != "\\")
                        directoryName += "/";

                    string fileName = Path.GetFileName(pathToZip);
                
                    string directoryPath = strDirectory + directoryName;
                    // Entries whose resolved path leaves strDirectory are logged and skipped
                    // without writing.
                    if (!IsInsideDirectory(strDirectory, directoryPath + fileName))
                    {
                        Debug.LogError("压缩包条目路径超出解压目录:" + theEntry.Name);
                        continue;
                    }
                    if (!Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                    // Directory entries have an empty file name. Their folder has just been
                    // created and nothing is written.
                    if (fileName == "")
                    {
                        continue;
                    }

                    using (FileStream streamWriter = File.Create(directoryPath + fileName))
                    {
                        // level only scales the read buffer; level 1 gives 2048 bytes. It has no
                        // effect on decompression itself.
                        int size = 2048 * level;
                        byte[] data = new byte[size];
                        while (true)
                        {
                            // Before every read the callback receives the input position,
                            // totalLength and the entry name.
                            if (progressCall != null && theEntry != null && s != null)
                            {
                                var progress = s.Position / (float)totalLength;
                                progressCall(s.Position, totalLength, theEntry.Name);
                            }

                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                        streamWriter.Close();
                    }
                }
                s.Close();
            }
            // Returns false only when the archive is missing. Other failures propagate as
            // exceptions.
            return true;
        }
        /// <summary>
        /// Runs the same extraction as GZipDecompress, but yields once before each buffer read so
        /// that a Unity coroutine spreads the work across frames. The callback also gets the
        /// position as a fraction of the archive length.
        /// </summary>
        public static IEnumerator GZipDecompressAsyn(string zipedFile, string strDirectory, int level = 1, Action<long, long, float, string> progressCall = null, Action onComplete = null)
        {
            if (!File.Exists(zipedFile))
            {
                Debug.LogError("文件不存在" + zipedFile);
            }
            if (!Directory.Exists(strDirectory))
            {
                Directory.CreateDirectory(strDirectory);
            }

            long totalLength = File.ReadAllBytes(zipedFile).Length;
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipedFile)))
            {
                ZipEntry theEntry;

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName = "";
                    string pathToZip = "/" + theEntry.Name.Replace("\\", "/");
                    directoryName = Path.GetDirectoryName(pathToZip);

                    if (directoryName != "" || directoryName != "\\")
                        directoryName += "/";

                    string fileName = Path.GetFileName(pathToZip);


                    string directoryPath = strDirectory + directoryName;
                    if (!IsInsideDirectory(strDirectory, directoryPath + fileName))
                    {
                        Debug.LogError("压缩包条目路径超出解压目录:" + theEntry.Name);
                        continue;
                    }
                    if (!Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                    if (fileName == "")
                    {
                        continue;
                    }

                    using (FileStream streamWriter = File.Create(directoryPath + fileName))
                    {
                        int size = 2048 * level;
                        byte[] data = new byte[size];
                        while (true)
                        {
                            if (theEntry != null && s != null)
                            {
                                float progress = s.Position / (float)totalLength;
                                if (progressCall != null)
                                {
                                    progressCall(s.Position, totalLength, progress, theEntry.Name);

                                }
                                // Yielding an int makes Unity resume the coroutine on the next
                                // frame.
                                yield return 1;
                            }

                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }

                        streamWriter.Close();
                    }
                }
                s.Close();
            }
            // onComplete runs after every entry has been written and the archive closed. An
            // exception ends the coroutine before it is called.
            if (onComplete != null)
            {
                onComplete();
            }
        }

        #endregion
        #region 复制 移动 删除
        /// <summary>
        /// 将文件夹拷贝到另一文件
        /// </summary>
        /// <param name="fromDir">源文件夹</param>
        /// <param name="toDir">目标文件夹</param>
        public static void CopyDir(string fromDir, string toDir)
        {
            // A missing source returns silently. The target folder is created if needed.
            if (!Directory.Exists(fromDir))
                return;

            if (!Directory.Exists(toDir))
            {
                Directory.CreateDirectory(toDir);
            }

            string[] files = Directory.GetFiles(fromDir);
            foreach (string formFileName in files)
            {
                string fileName = Path.GetFileName(formFileName);
                string toFileName = Path.Combine(toDir, fileName);
                // Files already in the target are overwritten.
                File.Copy(formFileName, toFileName, true);
            }

            string[] fromDirs = Directory.GetDirectories(fromDir);
            foreach (string fromDirName in fromDirs)
            {
                string dirName = Path.GetFileName(fromDirName);
                string toDirName = Path.Combine(toDir, dirName);
                // Each subfolder is copied recursively under the same name, mirroring the whole
                // tree.
                CopyDir(fromDirName, toDirName);
            }
        }

        /// <summary>

        /// 将文件夹移动到另一个目录

        /// </summary>

        /// <param name="fromDir">源文件夹</param>

        /// <param name="toDir">目标文件夹</param>

        public static void MoveDir(string fromDir, string toDir)
        {
            if (!Directory.Exists(fromDir))
                return;
            // The source is deleted only after the copy completes, so an exception during copying
            // leaves it in place.
            CopyDir(fromDir, toDir);
            Directory.Delete(fromDir, true);
        }

        /// <summary>
        /// 删除文件及文件夹里面的所有文件
        /// </summary>
        /// <param name="strPath">源文件路径</param>

        public static void DeleteAllFiles(string strPath)
        {
            //首先删除文件夹，如果删除文件夹则删除所有文件
            if (Directory.GetDirectories(strPath).Length != 0)
            {
                // Every subfolder is removed recursively first.
                string[] StrDirs;
                StrDirs = Directory.GetDirectories(strPath);
                foreach (string StrDir in StrDirs)
                {
                    Directory.Delete(StrDir, true);
                }
            }
            // Loose files come next. strPath itself is kept, and a missing strPath throws from
            // GetDirectories.
            if (Directory.GetFiles(strPath).Length != 0)
            {
                string[] StrFiles;
                StrFiles = Directory.GetFiles(strPath);
                foreach (string StrFile in StrFiles)
                {
                    File.Delete(StrFile);
                }
            }
        }

        /// <summary>
        /// 获取文件内容
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] GetFile(string path)
        {
            // The whole file is read into one array with a single Read call; the int cast limits
            // this to files under 2 GB.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            fs.Seek(0, SeekOrigin.Begin);
            byte[] t_bytes = new byte[fs.Length];
            fs.Read(t_bytes, 0, (int)fs.Length);
            fs.Close();
            fs.Dispose();
            fs = null;
            return t_bytes;
        }
        #endregion
    }
}
