/*
 * Reads two preference flags from the registry, then runs the main form with the command-line
 * arguments. The static fields are shared state that the rest of the program reads.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DA68Sharp
{
    static class Program
    {
        public static int LEN_LABEL = 8;

        /// <summary>
        /// Opened once, at type initialisation, and kept open for the life of the process.
        /// </summary>
        public static RegistryKey programKey = Registry.CurrentUser.CreateSubKey(@"Software\DA68Sharp");

        public static RegistryKey preferencesKey = Registry.CurrentUser.CreateSubKey(@"Software\DA68Sharp\Preferences");

        public static OSPlatform Platform = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? OSPlatform.Windows
            : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? OSPlatform.OSX : OSPlatform.Linux;

        public static bool forcedSticky;

        public static bool literalSticky;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // A missing or non-integer value gives null, which leaves the flag false. Only a
            // stored 1 sets it.
            forcedSticky = (preferencesKey.GetValue("forcedsticky") as int?) == 1;
            literalSticky = (preferencesKey.GetValue("literalsticky") as int?) == 1;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Element 0 of the array is the program path.
            Application.Run(new frmMain(Environment.GetCommandLineArgs()));
        }
    }
}
