using System;
using System.Windows.Forms;

namespace CSharpAPI
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Before anything touches Form1, so the embedded assemblies it needs can be resolved.
            ModuleInitializer.SetHandler();
            Run();
        }

        // Form1 is first named here, after the handler is in place.
        static void Run()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new GalteMex.CSharpAPI.Form1());
        }
    }
}
