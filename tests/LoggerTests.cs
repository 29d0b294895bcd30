/*
 * Tests the logger against the registry key at KeyPath. With App_EnableTraceLogs set as a number,
 * it must write time-stamped lines to ICPSDbgLog.txt in the folder named by PUBLIC. Otherwise it
 * must print the bare message to the console and create no file. Each test gets its own temporary
 * folder as PUBLIC and starts with the key deleted, and Dispose restores PUBLIC and removes the
 * key, the folder and the trace listeners.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using UIUtils;
using Xunit;

namespace Tests
{
    public class LoggerTests : IDisposable
    {
        private const string KeyPath = @"SOFTWARE\Intel\ICPS";
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string oldPublic = Environment.GetEnvironmentVariable("PUBLIC");

        public LoggerTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("PUBLIC", folder);
            Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);
            // toTrace is static, so it is reset in case an earlier test left tracing on.
            Logger.toTrace = false;
        }

        public void Dispose()
        {
            // Trace.Listeners is shared by the whole process, so clearing it keeps one test's
            // listeners out of the next.
            Trace.Listeners.Clear();
            Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);
            Environment.SetEnvironmentVariable("PUBLIC", oldPublic);
            Directory.Delete(folder, true);
        }

        private string LogFile
        {
            get { return Path.Combine(folder, "ICPSDbgLog.txt"); }
        }

        private string LogToConsole(string message)
        {
            TextWriter console = Console.Out;
            StringWriter captured = new StringWriter();
            Console.SetOut(captured);
            try
            {
                Logger.Init();
                Logger.Log(message);
                Logger.Close();
            }
            finally
            {
                Console.SetOut(console);
            }
            return captured.ToString();
        }

        [Fact]
        public void LogsToTheFileWithDateAndTimeWhenTheRegistryTurnsTracingOn()
        {
            Registry.LocalMachine.CreateSubKey(KeyPath).SetValue("App_EnableTraceLogs", 1);
            Logger.Init();
            Logger.Log("first");
            Logger.Log("second");
            Logger.Close();

            string[] lines = File.ReadAllLines(LogFile);
            Assert.Equal(2, lines.Length);
            string[] messages = { "first", "second" };
            for (int i = 0; i < lines.Length; i++)
            {
                Assert.EndsWith(" > " + messages[i], lines[i]);
                DateTime stamp;
                // Cutting the message and the three characters of " > " leaves only the stamp; for
                // "first" that drops the last 8 characters.
                Assert.True(DateTime.TryParse(lines[i].Substring(0, lines[i].Length - messages[i].Length - 3), out stamp));
            }
        }

        [Fact]
        public void LogsTheBareMessageToTheConsoleWithoutTheKey()
        {
            Assert.Equal("plain" + Environment.NewLine, LogToConsole("plain"));
            Assert.False(File.Exists(LogFile));
        }

        [Fact]
        public void KeepsTracingOffWhenTheValueIsNotANumber()
        {
            // SetValue with a string stores a REG_SZ value instead of the REG_DWORD an int gives,
            // and the logger must treat that as tracing off.
            Registry.LocalMachine.CreateSubKey(KeyPath).SetValue("App_EnableTraceLogs", "1");
            Assert.Equal("text" + Environment.NewLine, LogToConsole("text"));
            Assert.False(Logger.toTrace);
            Assert.False(File.Exists(LogFile));
        }
    }
}
