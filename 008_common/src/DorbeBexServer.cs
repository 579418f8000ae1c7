using System;
using PublicResource;
namespace common
{
    /// <summary>
    /// 检查程序启动时有关服务是否已经启动。没有启动将启动
    /// 服务有
    ///   DorbeBex_nordaRex
    /// </summary> 
    public class DorbeBexServer
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public DorbeBexServer()
        {
        }

        /// <summary>
        /// 开启服务 返回 1 表示找到功能调用服务，否则返回 0
        /// </summary>
        public int StartService()
        {

            // A stopped service reports CanStop false, so that is taken as not running. Start
            // throws if the service cannot be started, and nothing here catches it.
            System.ServiceProcess.ServiceController[] serviceAll = System.ServiceProcess.ServiceController.GetServices();
            for (int i = 0; i < serviceAll.Length; i++)
            {
                if (serviceAll[i].DisplayName.ToString().Trim() == "DorbeBex_nordaRex")
                {
                    if (!serviceAll[i].CanStop)
                    { serviceAll[i].Start(); }
                }
                //服务名繁体不需要翻译
                string str = ResourceLib.GetString("DorbeBexServer.functionCallserver", typeof(CommonFrm));
                if (serviceAll[i].DisplayName.ToString().Trim() == str)
                {
                    if (!serviceAll[i].CanStop)
                    { serviceAll[i].Start(); }
                    // Returns on the first service whose display name equals the localized name.
                    // Services later in the list are not checked, DorbeBex_nordaRex included.
                    return 1;
                }
            }
            return 0;
        }
        
    }
}
