using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Diagnostics;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using CoboldCmdGui;


namespace CoboldPCSetup.Net4
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            bool bAdmin = false;
            // A member of Administrators who is not elevated by UAC reports false here, so the
            // program starts itself through "runas", with the same arguments, and this instance
            // exits.
            if (!RunWithRights())
            {
                RunElevated(Application.ExecutablePath, args);
                return;
            }

            // Exactly two arguments are treated as a working directory, when the first names one,
            // and a value for Form1. Both arguments are still checked as options in the loop below.
            if (args.Length == 2 && System.IO.Directory.Exists(args[0]))
                System.IO.Directory.SetCurrentDirectory(args[0]);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            int iArg = 0;
            // Matching is exact and case-sensitive. "-?" ends the program at once, so options
            // after it are ignored and no form opens.
            while (args.Length > iArg)
            {
                string sArg = args[iArg++];
                if (sArg.Equals("-a") || sArg.Equals("/a"))
                    bAdmin = true;
                if (sArg.Equals("-?") || sArg.Equals("/?"))
                {
                    MessageBox.Show("SetupCoboldPC2019.exe [options]\nOptions:\n   " +
                        "-a or /a\t\tfor experienced user mode\n   " +
                        "-? or /?\t\tto display this message",
                        "SetupCoboldPC2019", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (sArg.Equals("-remove_install_lock"))
                {
                    // Opening HKLM for writing requires the administrator rights checked above.
                    RegistryKey regrunonce = Registry.LocalMachine.OpenSubKey(
                            @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce", true);
                    string regvalue = (String)regrunonce.GetValue("BlockHPDriverInstallation");
                    // The startup link is deleted only when the registry value was present.
                    if (regvalue != null)
                    {
                        regrunonce.DeleteValue("BlockHPDriverInstallation");
                        // remove StartUp-Link
                        string sExe = Application.ExecutablePath;
                        string sLink = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup), System.IO.Path.GetFileNameWithoutExtension(sExe) + ".lnk");
                        if (System.IO.File.Exists(sLink))
                            System.IO.File.Delete(sLink);
                    }
                    regrunonce.Close();
                }
            }
            // Any other argument count gives Form1 an empty string.
            Form1 form1 = new Form1(args.Length == 2 ? args[1] : "");
            form1.bAdminMode = bAdmin;
            form1.SetAdminButtons();
            Application.Run(form1);


        }
        static bool RunWithRights()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);

            return principal.IsInRole(WindowsBuiltInRole.Administrator);

        }

        static void RunElevated(string fileName, string[] args)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.Verb = "runas";
            processInfo.FileName = fileName;
            // Each argument is quoted whole; backslashes before a quote or the closing quote are
            // doubled and the quote is escaped, so the new instance gets the same arguments.
            processInfo.Arguments = String.Join(" ", Array.ConvertAll(args, a => "\"" +
                Regex.Replace(Regex.Replace(a, @"(\\*)""", @"$1$1\"""), @"(\\+)$", "$1$1") + "\""));
            try
            {
                // Declining the UAC prompt raises Win32Exception, which is swallowed, so the
                // program just ends.
                Process.Start(processInfo);
            }
            catch (System.ComponentModel.Win32Exception)
            {

            }
        }



        /// <summary>
        /// Gets a value indicating whether the current system uses User Account Control (UAC).
        /// </summary>
        public static bool IsUACEnabledOS()
        {
            int majorOSVersion = Environment.OSVersion.Version.Major;

            // Windows major version 6 and above counts as using UAC.
            return majorOSVersion >= 6;
        }

    }
}
