/*
 * Runs the given form as the application's main form while allowing only one running instance. A
 * later launch raises StartupNextInstance in the instance already running, and the caller's
 * handler receives it there.
 */
namespace StartComp.Tools
{
    using System;
    using Microsoft.VisualBasic.ApplicationServices;
    using System.Windows.Forms;

    public sealed class SingleInstanceApp : WindowsFormsApplicationBase
    {
        private SingleInstanceApp()
        {
            this.IsSingleInstance = true;
        }

        public static void Run(Form form, StartupNextInstanceEventHandler startupHandler)
        {
            SingleInstanceApp application = new SingleInstanceApp();
            application.MainForm = form;
            application.StartupNextInstance += startupHandler;

            application.Run(Environment.GetCommandLineArgs());
        }
    }
}
