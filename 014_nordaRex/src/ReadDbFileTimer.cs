/*
 * Imports packaged DB files into the database on each timer tick. If the tmp0009 folder exists,
 * every *.ini file in it is moved into tmp0007 and then passed to Com.ReadFileIntoDatabase; if
 * tmp0009 is absent the tick does nothing. Because the file is moved before the import, a later
 * tick will not list it in tmp0009 again.
 */
using System;
using System.Text;
using DMS.Common;
using ObnoRen.Dog.Common;
using System.IO;

namespace nordaRex
{
    /// <summary>
    /// 检查DB文件更新的计时器，不停的读DB文件(打包后的DB文件)直到没有文件为止
    /// 根本来说就是把服务器上传输过来的DB文件读到数据库中,DB文件读完读,直到目录为空
    /// </summary>
    public sealed class ReadDbFileTimer : BaseTimer
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="interval"></param>
        public ReadDbFileTimer(int interval)
            : base(interval)
        {
        }
        protected override void OnTimer()
        {
            if (!Directory.Exists(@"C:\tmp_DMS\tmp0009"))
            { 
                //如果DB文件所有目录不存在，说明还没有同步服务器数据至此机器 ，就不读DB文件
            }
            else 
            {
                try
                {
                    if (!Directory.Exists(@"c:\tmp_DMS\tmp0007"))//如果DB文件处理目录不存在，创建此目录
                    {
                        // A failure to create this folder is swallowed here; each File.Move below
                        // then fails on its own and is logged.
                        Directory.CreateDirectory(@"c:\tmp_DMS\tmp0007");
                    }
                }
                catch { }
                string[] listdb; //定义DB文件列表
                try
                {
                    // Only the top level of tmp0009 is searched, and only names matching *.ini are
                    // returned.
                    listdb = Directory.GetFiles(@"C:\tmp_DMS\tmp0009", "*.ini"); //读取DB文件
                }
                catch (Exception ex)
                {
                    logger.Write(ResourceLib.GetString("ReadDbFileTimer.OnTimer.msg1", typeof(FrmInforMessage)) + ex.Message);
                    return;
                }
                //处理每个DB文件
                foreach (string db in listdb)
                { 
                    try
                    {
                        string filename = Path.GetFileName(db);
                        string newfile = @"C:\tmp_DMS\tmp0007\" + filename;
                        // File.Move throws if tmp0007 already holds a file of that name, so the
                        // source stays in tmp0009 and is tried again next tick.
                        File.Move(db, newfile); //粘贴文件到tmp0007目录
                        // Any error from the move or the import is logged, and the loop goes on to
                        // the next file.
                        Com.ReadFileIntoDatabase(newfile);//读取文件
                    }
                    catch (Exception ex)
                    {
                        // The logged path is the original one in tmp0009, even when the failure
                        // came from the import after the move.
                        logger.Write(db + " " + ex.Message);
                    }
                }
            }
        }
    }
}
