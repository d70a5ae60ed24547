/*
 * Starts the program by showing the uninstall form on an STA thread.
 */
using System;
using System.Windows.Forms;
namespace DeleteAldatixPos
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmDeleteMain());
        }
    }
}
