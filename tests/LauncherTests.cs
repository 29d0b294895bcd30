/*
 * Runs a copy of the launcher from a fresh temporary folder, with or without the program copied
 * beside it. With the program present, the launcher must report starting it with -minimized and
 * exit with 0. Without it, the launcher must exit with a non-zero code.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class LauncherTests
    {
        private static int RunLauncher(bool withStandIn, out string output)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string launcher = Path.Combine(folder, "ICMTray");
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ICMTray"), launcher);
                if (withStandIn)
                {
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ICPS.exe"), Path.Combine(folder, "ICPS.exe"));
                }
                // The working directory is the temp root rather than the folder, so the launcher
                // has to find the program beside itself and not in its current directory.
                ProcessStartInfo info = new ProcessStartInfo(launcher)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WorkingDirectory = Path.GetTempPath()
                };
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process process = Process.Start(info))
                {
                    // Draining standard error asynchronously keeps a full error pipe from blocking
                    // the child while standard output is read to the end.
                    process.StandardError.ReadToEndAsync();
                    output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode;
                }
            }
            finally
            {
                // The folder and its copies are deleted even when starting or reading the process
                // throws.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StartsTheProgramBesideItselfMinimized()
        {
            string output;
            int exitCode = RunLauncher(true, out output);
            Assert.Contains("ICPS.exe started: -minimized", output);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void FailsWhenTheProgramIsMissing()
        {
            string output;
            Assert.NotEqual(0, RunLauncher(false, out output));
        }
    }
}
