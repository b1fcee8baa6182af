using System;
using System.Windows.Forms;

namespace Reticle
{
    static class Program
    {
        /// <summary>
        /// The main window, reached by the bots and forms.
        /// </summary>
        public static Main Window;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Window = new Main();
            Application.Run(Window);
        }
    }
}
