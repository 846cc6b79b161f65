/*
 * Runs a MainF window in the Windows Forms message loop until it closes.
 */
using System;
using System.Windows.Forms;

namespace TC65Conf
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainF());
        }
    }
}
