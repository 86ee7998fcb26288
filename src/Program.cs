/*
 * Starts Windows Forms with visual styles and runs the configurator window until it closes.
 */
using System;
using System.Windows.Forms;

namespace ULRS_config
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
