/*
 * Keeps one Windows service, found by its display name, registered and running, with its
 * executable expected in a folder under the system directory. Main scans a single snapshot of
 * installed services, and the flags and index set there decide which later block runs. If the
 * service exists and its executable is present, it is stopped and restarted. If the executable is
 * missing, the service is uninstalled. If no service matched, the executable is installed with
 * AssemblyInstaller, found again in a fresh snapshot and started. RemoveService and SetService
 * uninstall or install a service assembly from any given path and print the exception message if
 * that fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using System.Threading;
using System.ServiceProcess;
using Microsoft.Win32;
using System.IO;

namespace ServiceStart
{
    /// <summary>
    /// Has no instance state; every member is static.
    /// </summary>
    class ServiceRegistrar
    {


        [STAThread]
        static void Main(string[] args)
        {
            // Only the exact name "en-US" selects the English messages below. Any other culture,
            // including "en-GB", gets the Chinese text.
            string strRun = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

            // On a typical system this gives a path such as C:\Windows\system32. The replace is
            // case-sensitive, so a path spelled "System32" is left unchanged by it.
            string is64WindowsPath = System.Environment.GetFolderPath(Environment.SpecialFolder.System);
            // SysWOW64 exists only on 64-bit Windows, so there the base path becomes the 32-bit
            // system folder. Elsewhere it stays the system32 path.
            if (Directory.Exists(is64WindowsPath.Replace(@"system32", "SysWOW64")))
            {
                is64WindowsPath = is64WindowsPath.Replace(@"system32", "SysWOW64");
            }


            // This snapshot is taken once. The restart block later reuses it through index instead
            // of looking the service up again.
            ServiceController[] services = ServiceController.GetServices();
            // Set true only when the service is registered and its executable exists. It turns on
            // the stop-and-restart block further down.
            bool IsCheckDiapachRunning = false;
            bool IsCheckDiapachRun = false;

            try
            {
                // Both branches of a match clear this, so installation runs only when no service
                // has the display name.
                bool IsNeedInstallDiapach = true;
                // Position of the matched service in the snapshot. The restart block reads it only
                // when IsCheckDiapachRunning is true.
                int index = 0;
                for (int i = 0; i < services.Length; i++)
                {
                    // The match uses the trimmed display name, not the service name, and the
                    // comparison is exact and case-sensitive.
                    if (services[i].DisplayName.ToString().Trim() == "DMS_diapachSoftwareS")
                    {

                        if (File.Exists(is64WindowsPath + @"\DorbeBex\DorbeBex_DM\DMS_diapachSoftwareS.exe"))
                        {
                            IsCheckDiapachRunning = true;
                            IsNeedInstallDiapach = false;
                            index = i;
                            IsCheckDiapachRun = false;
                            break;

                        }
                        else
                        {
                            // Stop is issued again while CanStop reports true. Any exception, for
                            // example from a service that is already stopped, is swallowed so that
                            // the uninstall still runs.
                            try
                            {
                                do
                                {
                                    services[i].Stop();

                                }
                                while (services[i].CanStop == true);
                            }
                            catch
                            {

                            }
                            if(strRun == "en-US")
                            { Console.WriteLine("Checking service DMS_diapachSoftwareS now"); }
                            else
                            { Console.WriteLine("正在检查服务 DMS_diapachSoftwareS"); }
                            Thread.Sleep(1000);
                            // A ServiceInstaller given a fresh context and only the matched
                            // ServiceName removes that registration. If this throws, the outer
                            // catch ends Main with no message.
                            ServiceInstaller Sinstaller = new ServiceInstaller();
                            Sinstaller.Context = new InstallContext();
                            Sinstaller.ServiceName = services[i].ServiceName;
                            Sinstaller.Uninstall(null);
                            Sinstaller.Dispose();
                            if (strRun == "en-US")
                            { Console.WriteLine("Service DMS_diapachSoftwareS uninstall succeeds"); }
                            else
                            { Console.WriteLine("服务 DMS_diapachSoftwareS 卸载成功"); }
                            Thread.Sleep(1000);
                            // Clearing both flags skips both the install block and the restart
                            // block. The run ends with the service removed and not reinstalled.
                            IsNeedInstallDiapach = false;
                            IsCheckDiapachRunning = false;
                            IsCheckDiapachRun = false;
                            break;
                        }
                    }
                }

                if (IsNeedInstallDiapach == true)
                {
                  
                    // Deletes the install log from an earlier run before a new install starts.
                    if (File.Exists(is64WindowsPath + @"\DorbeBex\DorbeBex_DM\DMS_diapachSoftwareS.InstallLog"))
                    {
                        File.Delete(is64WindowsPath + @"\DorbeBex\DorbeBex_DM\DMS_diapachSoftwareS.InstallLog");
                    }
                    try
                    {
                        // Install and Commit share one state dictionary, so Commit sees what
                        // Install recorded. A failure anywhere here is swallowed, and the lookup
                        // below still runs.
                        AssemblyInstaller Ainstaller = new AssemblyInstaller();
                        Ainstaller.UseNewContext = true;
                        Ainstaller.Path = is64WindowsPath + @"\DorbeBex\DorbeBex_DM\DMS_diapachSoftwareS.exe";
                        IDictionary mySavedState = new Hashtable();
                        Ainstaller.Install(mySavedState);
                        Ainstaller.Commit(mySavedState);
                        Ainstaller.Dispose();
                        if (strRun == "en-US")
                        { Console.WriteLine("Checking DMS_diapachSoftwareS installation service"); }
                        else
                        { Console.WriteLine("正在检查安装的 DMS_diapachSoftwareS 服务"); }
                    }
                    catch
                    {

                    }
                    try
                    {
                        int intInstallState = 0;
                        // A new snapshot is needed because the earlier one was taken before the
                        // install.
                        ServiceController[] servicesall = ServiceController.GetServices();
                        for (int i = 0; i < servicesall.Length; i++)
                        {
                            if (servicesall[i].DisplayName.ToString().Trim() == "DMS_diapachSoftwareS")
                            {
                                // The loop breaks after the first match, so this ends as 0 or 1.
                                // It only tells whether the installed service was found.
                                intInstallState++;
                                servicesall[i].Start();
                                if (strRun == "en-US")
                                { Console.WriteLine("Start service DMS_diapachSoftwareS succeeds"); }
                                else
                                { Console.WriteLine("启动服务 DMS_diapachSoftwareS 成功"); }
                                Thread.Sleep(1000);
                                IsCheckDiapachRun = true;
                                break;
                            }
                        }
                        // Zero means no service with the display name appeared after the install
                        // step.
                        if (intInstallState == 0)
                        {
                            if (strRun == "en-US")
                            { Console.WriteLine("Uninstall service DMS_diapachSoftwareS succeeds"); }
                            else
                            { Console.WriteLine("卸载服务 DMS_diapachSoftwareS 成功"); }
                            IsCheckDiapachRun = false;
                            Thread.Sleep(1000);
                        }
                    }
                    catch
                    {
                        // Reached when enumerating or starting the service throws. It is handled
                        // the same way as not finding the service.
                        if (strRun == "en-US")
                        { Console.WriteLine("Uninstall service DMS_diapachSoftwareS succeeds"); }
                        else
                        { Console.WriteLine("卸载服务 DMS_diapachSoftwareS 成功"); }
                        IsCheckDiapachRun = false;
                        Thread.Sleep(1000);
                    }
                }

                if (IsCheckDiapachRunning == true)
                {
                    if (strRun == "en-US")
                    { Console.WriteLine("Checking service DMS_diapachSoftwareS now"); }
                    else
                    { Console.WriteLine("正在检查服务 DMS_diapachSoftwareS"); }
                    try
                    {

                        // Uses the same stop loop as the uninstall branch, with exceptions
                        // swallowed, so the status wait below always runs.
                        do
                        {
                            services[index].Stop();

                        }
                        while (services[index].CanStop == true);

              
                    }
                    catch
                    {

                    }
                    if (strRun == "en-US")
                    { Console.WriteLine("Stop service DMS_diapachSoftwareS"); }
                    else
                    { Console.WriteLine("停止服务 DMS_diapachSoftwareS"); }
                    // WaitForStatus throws a timeout if the service is not Stopped within 30
                    // seconds. The outer catch then takes it, and Start is skipped.
                    services[index].WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    // Acts on the snapshot entry saved at index during the first scan.
                    services[index].Start();
                    if (strRun == "en-US")
                    { Console.WriteLine("Restart service DMS_diapachSoftwareS succeeds"); }
                    else
                    { Console.WriteLine("重新启动服务 DMS_diapachSoftwareS 成功"); }
                    Thread.Sleep(1000);
                }






            }
            catch
            {

            }




        }

        /// <summary>
        /// 移除服务
        /// </summary>
        public static void RemoveService(string clientpath)
        {
            try
            {

                // Passes "/u" as a command-line argument to the installer's context. Uninstall
                // receives no saved state, and any exception is reported only by printing its
                // message.
                AssemblyInstaller Ainstaller = new AssemblyInstaller();
                Ainstaller.UseNewContext = true;
                Ainstaller.Path = clientpath;
                Ainstaller.CommandLine = new string[] { "/u" };
                Ainstaller.Uninstall(null);
                Ainstaller.Dispose();

            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// 安装服务
        /// </summary>
        public static void SetService(string clientpath)
        {    try
            {
                // Follows the same Install-then-Commit sequence with a shared state dictionary as
                // the install block in Main. Here a failure prints the exception message instead
                // of being swallowed.
                AssemblyInstaller Ainstaller = new AssemblyInstaller();
                Ainstaller.UseNewContext = true;
                Ainstaller.Path = clientpath;
                IDictionary mySavedState = new Hashtable();
                Ainstaller.Install(mySavedState);
                Ainstaller.Commit(mySavedState);
                Ainstaller.Dispose();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }



    }
}
