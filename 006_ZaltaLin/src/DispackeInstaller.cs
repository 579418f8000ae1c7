/*
 * Registers the program as a Windows service at install time. RunInstaller(true) lets the install
 * tool find this class, which adds a process installer running as LocalSystem, so it needs no user
 * name or password, and a service installer set to start automatically.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ZaltaLin
{
    [RunInstaller(true)]
    public class DispackeInstaller : Installer
    {
        // Default components
        private ServiceProcessInstaller spInstaller;
        private ServiceInstaller sInstaller;
        private Container components = null;
        public DispackeInstaller()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new Container();
            this.spInstaller = new ServiceProcessInstaller();
            this.sInstaller = new ServiceInstaller();
            this.spInstaller.Account = ServiceAccount.LocalSystem;       // 服务启动用户,LocalService, LocalSystem, NetWork, User为用户
            this.spInstaller.Username = null;
            this.spInstaller.Password = null;
            this.sInstaller.ServiceName = "DMS_diapachSoftwareS";       // 参看上面的服务名
            this.sInstaller.DisplayName = "DMS_diapachSoftwareS";          // 此名称会显示在系统服务获取其它服务程序列表中
            this.sInstaller.StartType = ServiceStartMode.Automatic;     
            this.Installers.AddRange(new Installer[] { this.spInstaller, this.sInstaller });
        }
    }

}
