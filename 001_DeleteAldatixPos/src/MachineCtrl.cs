using System.Diagnostics;
namespace DeleteAldatixPos
{
    public static class MachineCtrl
    {
        // Restarts the machine at once, as "shutdown /r /t 0" does from the command line.
        public static void Reboot()
        {
            Process.Start("shutdown.exe", "/r /t 0");
        }
    }
}
