/*
 * Copies and deletes directory trees by listing entries with Directory.GetFileSystemEntries and
 * recursing into each subdirectory. Both methods first append a separator to the target so entry
 * names can be joined onto it; an empty target path throws IndexOutOfRangeException at that check,
 * and a missing directory makes the listing throw.
 */
using System.IO;
namespace common
{
    /// <summary>
    /// 目录相关操作
    /// </summary>
    public class CDirectory
    {
        public CDirectory()
        {
        }

        /// <summary>
        /// 复制整个文件夹
        /// </summary>
        /// <param name="srcPath">源文件夹</param>
        /// <param name="aimPath">目标文件夹</param>
        public static void CopyDir(string srcPath, string aimPath)
        {
            // 检查目标目录是否以目录分割字符结束如果不是则添加之
            if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                aimPath += Path.DirectorySeparatorChar;
            // 判断目标目录是否存在如果不存在则新建之
            if (!Directory.Exists(aimPath))
                Directory.CreateDirectory(aimPath);
            // 得到源目录的文件列表，该里面是包含文件以及目录路径的一个数组
            string[] fileList = Directory.GetFileSystemEntries(srcPath);
            //遍历所有的文件和目录
            foreach (string file in fileList)
            {
                //先当作目录处理如果存在这个目录就递归Copy该目录
                if (Directory.Exists(file))
                    CopyDir(file, aimPath + Path.GetFileName(file));
                //否则直接Copy文件
                else
                    File.Copy(file, aimPath + Path.GetFileName(file), true);
            }

        }


        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="aimPath">删除的目标文件夹</param>
        public static void DeleteDir(string aimPath)
        {

            // 检查目标目录是否以目录分割字符结束如果不是则添加之
            if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                aimPath += Path.DirectorySeparatorChar;
            // 得到目标目录的文件列表，该里面是包含文件以及目录路径的一个数组
            string[] fileList = Directory.GetFileSystemEntries(aimPath);
            //遍历所有的文件和目录
            foreach (string file in fileList)
            {
                //先当作目录处理如果存在这个目录就递归删除该目录
                if (Directory.Exists(file))
                {
                    // aimPath already ends with a separator, so aimPath plus the entry's name is
                    // the entry's own path. The subdirectory is emptied and removed before the
                    // loop moves on.
                    DeleteDir(aimPath + Path.GetFileName(file));
                }
                //否则直接删除文件
                else
                {
                    // File.Delete throws UnauthorizedAccessException for a read-only file, which
                    // stops the whole deletion.
                    File.Delete(aimPath + Path.GetFileName(file));
                }
            }
            // The directory's contents were removed above; the recursive flag also removes any
            // entry still present.
            Directory.Delete(aimPath, true);
        }

    }
}
