/*
 * Wraps System.IO.Compression to pack files into a flat zip archive and to extract an archive into
 * a folder.
 */
using System.IO;
using System.IO.Compression;

/// <summary>
/// zip 压缩与解压
/// </summary>
public static class ZipUtility
{
    /// <summary>
    /// 把若干文件压进一个 zip，条目名为各文件的文件名（不带目录）。已有同名 zip 时覆盖。
    /// </summary>
    public static void Zip(string[] files, string zipPath)
    {
        // ZipFile.Open in Create mode fails if the file already exists, so any old archive is
        // deleted first.
        if (File.Exists(zipPath))
        {
            File.Delete(zipPath);
        }
        using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
        {
            foreach (string file in files)
            {
                archive.CreateEntryFromFile(file, Path.GetFileName(file));
            }
        }
    }

    /// <summary>
    /// 把 zip 解压到目录，目录不存在时创建，同名文件覆盖
    /// </summary>
    public static void UnzipFile(string zipPath, string folder)
    {
        // CreateDirectory does nothing when the folder already exists.
        Directory.CreateDirectory(folder);
        ZipFile.ExtractToDirectory(zipPath, folder, true);
    }
}
