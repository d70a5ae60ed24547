/*
 * Uninstalls up to four components that are registered under the Windows Uninstall registry keys,
 * then deletes the install folder and offers a reboot. After the user confirms, each component
 * whose key exists is queued in objAl as [uninstall string, status text, kind flag], and intCount
 * is raised by one. DeleteItem starts a DeleteSchedule on its own thread. Each ScheduleCount event
 * it raises runs objAl[i], advances i and moves the progress bar. When i reaches intCount, bolTag
 * is set and Cancel becomes Reboot. The fields strInstallDir, objAl, i, intCount and bolTag are
 * shared between the UI thread and that handler.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
namespace DeleteAldatixPos
{
    public partial class frmDeleteMain : Form
    {
        /// <summary>
        /// Folder removed by btnCancel_Click. It is set from the server key, then replaced by the
        /// client key's folder if the client is registered. An empty value makes DeleteFolder do
        /// nothing.
        /// </summary>
        private string strInstallDir = string.Empty;
        private Thread DelThread;
        /// <summary>
        /// Queue of string[3] entries: [0] the registry uninstall string, [1] the status text, [2]
        /// the kind flag, where "1" means run through MsiExec and "0" means run with silent
        /// switches. Entries are added in the order database, basic, server, client.
        /// </summary>
        private ArrayList objAl;
        /// <summary>
        /// Number of queued entries. It is also the progress bar's Maximum, and the value of i that
        /// marks completion.
        /// </summary>
        private int intCount;
        /// <summary>
        /// Stays false until the last entry has run. It switches btnCancel_Click from closing the
        /// form to rebooting.
        /// </summary>
        private bool bolTag;
        /// <summary>
        /// Index of the next objAl entry. Only sch_ScheduleCount advances it, and its value is
        /// copied into the progress bar.
        /// </summary>
        private int i;
        public frmDeleteMain()
        {
            InitializeComponent();

            // Without the control box the form has no title-bar close, so leaving it goes through
            // btnCancel_Click, which also deletes the install folder.
            ControlBox = false;
            MaximizeBox = false;
            TopMost = true;
            objAl = new ArrayList();

            this.Load += new EventHandler(frmDeleteMain_Load);
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);

            // The bar stays hidden until the user confirms, because its range is only known once
            // the queue is built.
            this.proBar.Visible = false;
        }

        private void frmDeleteMain_Load(object sender, EventArgs e)
        {
            this.labMessage.Text = "Du you want to UnInstall POS for Restaurants ?";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Nothing is probed or queued unless the user answers Yes.
            if(MessageBox.Show("Are you sure ?","Message", MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                strInstallDir = GetRegistInstallPath();
                // Hiding OK keeps the queue from being built a second time, since objAl and
                // intCount are never cleared.
                btnOk.Visible = false;
                btnCancel.Enabled = false;
                string[] bas;
                string[] ser;
                string[] cli;
                string[] db;
                // Each probe that finds its key adds one entry. For example, with only the basic
                // and client keys present, intCount becomes 2 and objAl holds [basic, client].
                if (IsDatabase())
                {
                    intCount += 1;
                    db = new string[] {GetRegistUnInstallDataBasePath(),"UnInstalling DataBase...","1"};
                    objAl.Add(db);
                }
                if (IsUnInstallBasicInfo())
                {
                    intCount += 1;
                    bas = new string[] { GetRegistUnInstallBasicPath(), "UnInstalling Basic Edition...", "0" };
                    objAl.Add(bas);
                }
                if(IsUnInstallServerInfo())
                {
                    intCount += 1;
                    ser = new string[] {GetRegistUnInstallProServerPath(),"UnInstalling PosServer...","0"};
                    objAl.Add(ser);
                }
                if (IsUnInstallClientInfo())
                {
                    // When both server and client are registered, the client's folder is the one
                    // later deleted.
                    strInstallDir = GetRegistInstallPathClient();
                    intCount += 1;
                    cli = new string[] {GetRegistUnInstallProClientPath(),"UnInstalling PosClient...","0"};
                    objAl.Add(cli);
                }
                // With nothing registered no step runs to enable Cancel again, so it stays usable.
                btnCancel.Enabled = intCount == 0;
                this.proBar.Visible = true;
                DeleteItem();
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Both branches delete strInstallDir first. Before completion the form then closes;
            // after completion it waits 2000 ms and calls MachineCtrl.Reboot.
            if (!this.bolTag)
            {
                DeleteFolder(strInstallDir);
                this.Close();
            }
            else
            {
                DeleteFolder(strInstallDir);
                Thread.Sleep(2000);
                MachineCtrl.Reboot();
            }
        }
        #region 判断是否已安装数据库
        /// <summary>
        /// Returns true only when the database's Uninstall key opens. Opening with writable true
        /// requests write access to HKLM, so without that access the call throws instead of
        /// returning false.
        /// </summary>
        private bool IsDatabase()
        {
            bool bol = false;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{E09B48B5-E141-427A-AB0C-D3605127224A}", true);
            if (key3 != null)
            {
                bol = true;
                key3.Close();
            }
            else
            {
                bol = false;
            }
            return bol;
        }
        #endregion
        #region 判断基础版
        /// <summary>
        /// Same probe as IsDatabase, for a key whose name ends in _is1, the form Inno Setup uses.
        /// </summary>
        private bool IsUnInstallBasicInfo()
        {
            bool bol = false;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{FE98006D-4021-43B0-9C7C-F22E3BEA42C1}_is1", true);
            if (key3 != null)  
            {
                bol = true;
                key3.Close();
            }
            else
            {
                bol = false;
            }
            return bol;
        }
        #endregion
        #region 判断专业版服务器端
        /// <summary>
        /// Same probe pattern, for the server component's _is1 key.
        /// </summary>
        private bool IsUnInstallServerInfo()
        {
            bool bol = false;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{8BF34C97-A71C-462B-AB44-A7D08B6EFB35}_is1", true);
            if (key3 != null)
            {
                bol = true;
                key3.Close();
            }
            else
            {
                bol = false;
            }
            return bol;
        }
        #endregion
        #region 判断专业版客户端
        /// <summary>
        /// Same probe pattern, for the client component's _is1 key.
        /// </summary>
        private bool IsUnInstallClientInfo()
        {
            bool bol = false;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{40C30CCB-FFA2-4A53-AEDA-C5E07709BF75}_is1", true);
            if(key3 != null)
            {
                bol = true;
                key3.Close();
            }
            else
            {
                bol = false;
            }
            return bol;
        }
        #endregion
        #region 获取当前版本类型
        /// <summary>
        /// Returns the POSServer key's VersionType value in lower case; for example "Pro" gives
        /// "pro".
        /// </summary>
        private string GetRegistVersionType()
        {
            string strValue;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 =key.OpenSubKey(@"SOFTWARE\Aldatix International Inc\POS\POSServer",true);
            strValue = key3.GetValue("VersionType").ToString();
            key3.Close();
            return strValue.ToLower();
        }
        #endregion
        #region 获取卸载基础版路径
        /// <summary>
        /// Called only after IsUnInstallBasicInfo returned true, so the key it opens is the one
        /// just probed.
        /// </summary>
        private string GetRegistUnInstallBasicPath()
        {
            string strValue;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 =key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{FE98006D-4021-43B0-9C7C-F22E3BEA42C1}_is1",true);
            strValue = key3.GetValue("UninstallString").ToString();
            key3.Close();
            return strValue;
        }
        #endregion
        #region 获取卸载专业版服务器路径
        private string GetRegistUnInstallProServerPath()
        {
            string strValue = string.Empty;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{8BF34C97-A71C-462B-AB44-A7D08B6EFB35}_is1", true);
            strValue = key3.GetValue("UninstallString").ToString();
            key3.Close();
            return strValue;
        }
        #endregion
        #region 获取卸载专业版客户端路径
        private string GetRegistUnInstallProClientPath()
        {
            string strValue = string.Empty;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{40C30CCB-FFA2-4A53-AEDA-C5E07709BF75}_is1", true);
            strValue = key3.GetValue("UninstallString").ToString();
            key3.Close();
            return strValue;
        }
        #endregion
        #region 获取卸载数据库
        /// <summary>
        /// The returned uninstall string is later cut down to its product code by
        /// SplitUnInstallDBPath.
        /// </summary>
        private string GetRegistUnInstallDataBasePath()
        {
            string strValue = string.Empty;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{E09B48B5-E141-427A-AB0C-D3605127224A}", true);
            strValue = key3.GetValue("UninstallString").ToString();
            key3.Close();
            return strValue;
        }
        #endregion
        #region 获取服务器路径
        /// <summary>
        /// Returns the server key's InstallDir value, or an empty string when the key is absent.
        /// </summary>
        private string GetRegistInstallPath()
        {
            string strValue;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 = key.OpenSubKey(@"SOFTWARE\Aldatix International Inc\POS\POSServer", true);
            if(key3 != null)
            {
                strValue = key3.GetValue("InstallDir").ToString();
                key3.Close();
            }
            else
            {
                strValue = string.Empty;
            }
            return strValue;
        }
        #endregion
        #region 获取客户端路径
        /// <summary>
        /// Same as GetRegistInstallPath, but for the client key.
        /// </summary>
        private string GetRegistInstallPathClient()
        {
            string strValue;
            RegistryKey key = Registry.LocalMachine;
            RegistryKey key3 = key.OpenSubKey(@"SOFTWARE\Aldatix International Inc\POS\POSClient", true);
            if (key3 != null)
            {
                strValue = key3.GetValue("InstallDir").ToString();
                key3.Close();
            }
            else
            {
                strValue = string.Empty;
            }
            return strValue;
        }
        #endregion
        #region 卸载
        /// <summary>
        /// Runs the uninstaller with the switches /verysilent /norestart and blocks until it exits.
        /// It is called from the schedule's thread, so the wait does not freeze the form. A failure
        /// is shown in a message box and the queue still moves on.
        /// </summary>
        public void CallProgramForInno(string strName)
        {
            try
            {
                ProcessStartInfo procSta = new ProcessStartInfo();
                procSta.FileName = strName;
                procSta.Arguments = "/verysilent /norestart";
                procSta.Verb = "Open";
                procSta.CreateNoWindow = true;
                Process pro = Process.Start(procSta);
                pro.WaitForExit();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public void CallProgramForDB(string strName)
        {
            try
            {
                // For example, "{GUID}" becomes "/quiet /X{GUID}": a quiet MsiExec removal of that
                // product code.
                string strMsi = "/quiet /X" + strName;
                ProcessStartInfo procSta = new ProcessStartInfo();
                procSta.FileName = @"MsiExec.exe";
                procSta.Arguments = strMsi;
                procSta.Verb = "Open";
                procSta.CreateNoWindow = true;
                Process pro = Process.Start(procSta);
                pro.WaitForExit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Returns the product code of an msiexec uninstall string, from its '{' on, trimmed,
        /// whichever switch comes before it. For example "MsiExec.exe /X{GUID}" and
        /// "MsiExec.exe /I{GUID}" both give "{GUID}". A string with no '{' throws here.
        /// </summary>
        private string SplitUnInstallDBPath(string strName)
        {
            return strName.Substring(strName.IndexOf('{')).Trim();
        }
        #endregion
        #region 处理卸载进度等问题
        /// <summary>
        /// Sets the bar's range to 0..intCount with a step of 1; with three entries, each event
        /// moves it a third of the way. The handler is attached before the thread starts, so no
        /// event arrives unhandled.
        /// </summary>
        private void DeleteItem()
        {
            this.proBar.Step = 1;
            this.proBar.Maximum = intCount;
            this.proBar.Minimum = 0;
            DeleteSchedule sch = new DeleteSchedule();
            sch.ScheduleTotal = intCount;
            sch.ScheduleCount += new EventHandler(sch_ScheduleCount);
            DelThread = new Thread(sch.DeletePlay);
            DelThread.Start();
        }
        /// <summary>
        /// Handles objAl[i]. Flag "0" runs the Inno uninstaller and then pauses 3000 ms; flag "1"
        /// passes the product code to MsiExec. The status text is shown only after the uninstaller
        /// has returned.
        /// </summary>
        private void sch_ScheduleCount(object sender, EventArgs e)
        {
            string[] arrStr = (string[])objAl[i];
            if(Convert.ToInt32(arrStr[2]) == 0)
            {
                CallProgramForInno(arrStr[0]);
                this.Invoke((MethodInvoker)delegate { this.labMessage.Text = arrStr[1]; });
                Thread.Sleep(3000);
            }
            else
            {
                CallProgramForDB(SplitUnInstallDBPath(arrStr[0]));
                this.Invoke((MethodInvoker)delegate { this.labMessage.Text = arrStr[1]; });
            }
            i++;
            // This runs on the schedule's thread, so the controls are changed on the form's thread.
            this.Invoke((MethodInvoker)delegate
            {
                this.proBar.Value = i;
                // With intCount 2, this is true after the second event raises i to 2, and Cancel
                // then becomes the Reboot button.
                if(i == intCount)
                {
                    this.labMessage.Text = "UnInstall Succeed,Please Click Reboot button to restart.";
                    this.btnCancel.Text = "Reboot";
                    bolTag = true;
                    btnCancel.Enabled = true;
                }
            });
        }
        #endregion
        #region 删除目录和目录下的文件
        /// <summary>
        /// Deletes depth-first: files are deleted directly, subfolders recurse, and the emptied
        /// folder is removed last. Every exception is swallowed. A failure inside a subfolder is
        /// caught by that inner call, so the parent's own Directory.Delete then fails on the
        /// non-empty folder and the parent folder stays.
        /// </summary>
        public static void DeleteFolder(string dir)
        {
            try
            {
                if (dir != "")
                {
                    foreach (string d in Directory.GetFileSystemEntries(dir))
                    {
                        if (System.IO.File.Exists(d))
                        {
                            FileInfo fi = new FileInfo(d);
                            // The attribute text contains "ReadOnly" for combinations such as
                            // "ReadOnly, Archive". Resetting to Normal is needed because
                            // File.Delete refuses read-only files.
                            if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                                fi.Attributes = FileAttributes.Normal;
                            System.IO.File.Delete(d);//直接删除其中的文件
                        }
                        else
                        {
                            DeleteFolder(d);//递归删除子文件夹
                        }
                    }
                    Directory.Delete(dir);//删除已空文件夹
                }
            }
            catch
            {

            }
        }
        #endregion
    }
}
