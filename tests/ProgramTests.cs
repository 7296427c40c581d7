using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace CoboldPCSetup.Tests
{
    // Starts the built program with mono, as a user does, and looks at it from outside.
    public class ProgramTests
    {
        const string RunOnce = @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce";
        const string Lock = "BlockHPDriverInstallation";

        static string NewDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // The startup link named after the executable, as the program finds it from dir.
        static string StartupLink(string dir)
        {
            return Path.Combine(dir, Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup), "SetupCoboldPC2019.lnk");
        }

        static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 30, "timed out");
                Thread.Sleep(100);
            }
        }

        // Runs the program in dir until Form1 is made (its constructor loads libuser32, after the
        // fork has become mono), then hands it to check before ending it.
        static void RunUntilForm(string dir, string args, Action<Process> check)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SetupCoboldPC2019.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args);
            info.UseShellExecute = false;
            info.WorkingDirectory = dir;
            using (Process p = Process.Start(info))
            {
                try
                {
                    WaitFor(() => File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(exe)
                        && File.ReadAllText("/proc/" + p.Id + "/maps").Contains("libuser32.so"));
                    Assert.False(p.HasExited);
                    check(p);
                }
                finally
                {
                    p.Kill();
                }
            }
        }

        static object LockValue()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RunOnce))
                return key.GetValue(Lock);
        }

        [Fact]
        public void TwoArgumentsOpenTheWindowInTheFirstAsWorkingDirectory()
        {
            string dir = NewDirectory();
            File.WriteAllText(Path.Combine(dir, "marker"), "");
            RunUntilForm(Path.GetTempPath(), "\"" + dir + "\" -DAqState",
                p => Assert.True(File.Exists("/proc/" + p.Id + "/cwd/marker")));
            // Two options, the first naming no directory, keep the working directory.
            RunUntilForm(dir, "-a -DAqState", p => Assert.True(File.Exists("/proc/" + p.Id + "/cwd/marker")));
        }

        [Fact]
        public void RemoveInstallLockDeletesTheRunOnceValueAndTheStartupLink()
        {
            string dir = NewDirectory();
            File.WriteAllText(StartupLink(dir), "");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RunOnce))
                key.SetValue(Lock, "1");
            RunUntilForm(dir, "-remove_install_lock", p =>
            {
                Assert.False(File.Exists(StartupLink(dir)));
                // Mono writes its registry out within a few seconds of the change.
                WaitFor(() => LockValue() == null);
            });
        }

        [Fact]
        public void RemoveInstallLockKeepsTheLinkWhenTheValueIsAbsent()
        {
            string dir = NewDirectory();
            File.WriteAllText(StartupLink(dir), "");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RunOnce))
                key.DeleteValue(Lock, false);
            RunUntilForm(dir, "-remove_install_lock", p => Assert.True(File.Exists(StartupLink(dir))));
        }

        [Fact]
        public void UACCountsFromOSMajorVersionSix()
        {
            Assert.Equal(Environment.OSVersion.Version.Major >= 6, CoboldPCSetup.Net4.Program.IsUACEnabledOS());
        }
    }
}
