/*
 * Exercises the uninstall form end to end. Each test gets a new form over a temporary registry
 * store and install folder, and fills them with sample-install where needed. It then clicks
 * buttons and answers the confirmation box. Finally it checks the form's controls, the command
 * lines read from calls.log, and the files left under the temporary folder. The static constructor
 * sets the process environment once, before any form exists; the constructor resets per-test state
 * and Dispose removes it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DeleteAldatixPos.Tests
{
    // Drives the real form under Xvfb against Mono's registry store and the stand-ins in stubs/.
    public class FormTests : IDisposable
    {
        // Mono reads MONO_REGISTRY_PATH once a process, so every test shares one store, removed after each.
        static readonly string Temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Store holds the registry and calls.log; Root is where sample-install writes the Basic,
        /// Server and Client folders that the expected calls name.
        /// </summary>
        static readonly string Store = Path.Combine(Temp, "registry");
        static readonly string Root = Path.Combine(Temp, "install");
        static readonly string Stubs = FindStubs(AppDomain.CurrentDomain.BaseDirectory);

        static FormTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Store);
            // Putting the stubs folder first on PATH makes programs started by bare name, such as
            // MsiExec.exe and shutdown.exe, resolve there first.
            Environment.SetEnvironmentVariable("PATH", Stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// Climbs from the test output folder toward the root until a stubs folder is found; past
        /// the root Path.GetDirectoryName returns null and Path.Combine throws, failing class
        /// setup.
        /// </summary>
        static string FindStubs(string dir)
        {
            string stubs = Path.Combine(dir, "stubs");
            return Directory.Exists(stubs) ? stubs : FindStubs(Path.GetDirectoryName(dir));
        }

        readonly frmDeleteMain form = new frmDeleteMain();

        public FormTests()
        {
            // Mono also keeps each key it has opened in memory for the life of the process: drop
            // them, so that the form reads the store as a new run of the program would.
            Type handlers = typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler");
            foreach (string name in new[] { "key_to_handler", "dir_to_handler" })
                ((Hashtable)handlers.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            // Showing the form and pumping messages lets its load-time work finish before a test
            // reads any control.
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
            Run("rm", "-rf " + Temp);
        }

        static void Run(string file, string arguments)
        {
            // UseShellExecute false lets PATH resolve bare names; a nonzero exit code fails the
            // calling test.
            using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        static void Install(bool client)
        {
            // With client false the arguments are Root followed by " --no-client".
            Run(Path.Combine(Stubs, "sample-install"), Root + (client ? "" : " --no-client"));
        }

        static string[] Calls()
        {
            string log = Path.Combine(Store, "calls.log");
            // No log file means nothing was started, so an empty array is returned.
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        static string[] Snapshot()
        {
            // Sorting makes two snapshots comparable whatever the enumeration order.
            return Directory.GetFileSystemEntries(Temp, "*", SearchOption.AllDirectories).OrderBy(p => p).ToArray();
        }

        Control Find(string name)
        {
            // Searches direct children only; an unknown name throws IndexOutOfRangeException.
            return form.Controls.Find(name, false)[0];
        }

        // Clicks UnInstall and answers the confirmation box with the button named answer.
        void UnInstall(string answer)
        {
            // PerformClick on btnOk blocks inside the confirmation box's modal loop, so the answer
            // must come from a timer started beforehand, whose ticks still fire in that loop.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Any open form other than the main one is taken as the box; until it appears
                    // a tick does nothing.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (box == null)
                        return;
                    timer.Stop();
                    box.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
                };
                timer.Start();
                ((Button)Find("btnOk")).PerformClick();
            }
        }

        static void WaitFor(Func<bool> done)
        {
            DateTime deadline = DateTime.Now.AddSeconds(60);
            // DoEvents lets the form's pending UI updates run while waiting; after 60 seconds the
            // final Assert fails on the condition.
            while (!done() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done());
        }

        [Fact]
        public void StartAsksTheQuestionWithBothButtonsAndNoProgress()
        {
            Assert.Equal("Du you want to UnInstall POS for Restaurants ?", Find("labMessage").Text);
            Assert.Equal("UnInstall", Find("btnOk").Text);
            Assert.Equal("Cancel", Find("btnCancel").Text);
            Assert.False(Find("proBar").Visible);
        }

        // The database's uninstall string may carry msiexec's remove switch or its install/modify one.
        [Theory]
        [InlineData("/X{")]
        [InlineData("/I{")]
        public void UnInstallRunsEachUninstallerInTurnThenOffersReboot(string uninstallSwitch)
        {
            Install(true);
            string database = Path.Combine(Store, "LocalMachine/software/microsoft/windows/currentversion/uninstall/{e09b48b5-e141-427a-ab0c-d3605127224a}/values.xml");
            File.WriteAllText(database, File.ReadAllText(database).Replace("/X{", uninstallSwitch));
            var threads = new ArrayList();
            // Records the thread of each label change, so the later assertion can require every
            // change to happen on the test's UI thread.
            Find("labMessage").TextChanged += delegate { threads.Add(Thread.CurrentThread.ManagedThreadId); };
            UnInstall("Yes");
            // btnCancel becoming enabled marks the end of the uninstall run.
            WaitFor(() => Find("btnCancel").Enabled);
            Assert.All(threads.Cast<int>(), id => Assert.Equal(Thread.CurrentThread.ManagedThreadId, id));
            // Both switches must produce the same /X command, run before the three unins000.exe
            // uninstallers in Basic, Server, Client order.
            Assert.Equal(new[]
            {
                "MsiExec.exe /quiet /X{E09B48B5-E141-427A-AB0C-D3605127224A}",
                Root + "/Basic/unins000.exe /verysilent /norestart",
                Root + "/Server/unins000.exe /verysilent /norestart",
                Root + "/Client/unins000.exe /verysilent /norestart",
            }, Calls());
            // Value 4 matches the four recorded calls.
            Assert.Equal(4, ((ProgressBar)Find("proBar")).Value);
            Assert.Equal("UnInstall Succeed,Please Click Reboot button to restart.", Find("labMessage").Text);
            Assert.Equal("Reboot", Find("btnCancel").Text);
        }

        [Fact]
        public void UnInstallAnsweredNoChangesNothing()
        {
            Install(true);
            string[] before = Snapshot();
            UnInstall("No");
            Application.DoEvents();
            Assert.Empty(Calls());
            Assert.Equal(before, Snapshot());
            Assert.True(Find("btnOk").Visible);
        }

        [Fact]
        public void UnInstallWithNothingRegisteredLeavesCancelToClose()
        {
            // With no Install call, the registry store holds nothing for the form to act on.
            UnInstall("Yes");
            ((Button)Find("btnCancel")).PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void CancelClosesAndDeletesNothing()
        {
            Install(true);
            string[] before = Snapshot();
            ((Button)Find("btnCancel")).PerformClick();
            Assert.True(form.IsDisposed);
            Assert.Equal(before, Snapshot());
        }

        [Theory]
        [InlineData(true, new[] { "Basic", "Server" })]
        [InlineData(false, new[] { "Basic" })]
        public void RebootDeletesTheInstallFolderAndRestarts(bool client, string[] left)
        {
            Install(client);
            UnInstall("Yes");
            WaitFor(() => Find("btnCancel").Enabled);
            ((Button)Find("btnCancel")).PerformClick();
            // Waits until shutdown.exe is the last recorded call, then checks the remaining
            // install folders: Basic and Server with the client installed, Basic alone without.
            WaitFor(() => Calls().Last() == "shutdown.exe /r /t 0");
            Assert.Equal(left, Directory.GetDirectories(Root).Select(Path.GetFileName).OrderBy(n => n));
        }
    }
}
