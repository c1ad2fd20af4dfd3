/*
 * Enables visual styles, then runs the LMView main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace LMView
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new LMView());
        }
    }
}
