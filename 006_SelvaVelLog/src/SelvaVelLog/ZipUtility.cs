/*
 * Compresses a single file into a new zip archive with SharpZipLib, as one entry that keeps the
 * source's last write time and size, copied through a buffer of blockSize bytes.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace SelvaVelLog
{
    /// <summary>
    /// 压缩文件(SharpZipLib)
    /// </summary>
    public class ZipUtility
    {
        /// <summary>
        /// 把fileToZip压缩成zipedFile
        /// fullPath: 压缩包里的文件名带路径(false: 只用文件名); level: 压缩级别0-9; blockSize: 每次读写的字节数
        /// </summary>
        public void ZipFile(string fileToZip, string zipedFile, bool fullPath, int level, int blockSize)
        {
            using (FileStream input = File.OpenRead(fileToZip))
            using (ZipOutputStream output = new ZipOutputStream(File.Create(zipedFile)))
            {
                output.SetLevel(level);
                // With fullPath, CleanName keeps the path but drops a drive and leading slash and
                // uses forward slashes, so C:\logs\a.txt gives logs/a.txt; otherwise the entry is
                // just a.txt.
                ZipEntry entry = new ZipEntry(fullPath ? ZipEntry.CleanName(fileToZip) : Path.GetFileName(fileToZip));
                entry.DateTime = File.GetLastWriteTime(fileToZip);
                entry.Size = input.Length;
                output.PutNextEntry(entry);

                // blockSize must be at least 1: with an empty buffer Read returns 0 at once and
                // the entry comes out empty.
                byte[] buffer = new byte[blockSize];
                int len;
                while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
                    output.Write(buffer, 0, len);
                output.CloseEntry();
            }
        }
    }
}
