/*
 * Static logging helper. Init reads a registry flag under HKLM and, only when it equals 1,
 * attaches a file trace listener with auto-flush. Log then writes timestamped lines through Trace,
 * or plain lines to the console otherwise, so Init must run first to enable file output.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;

namespace UIUtils
{
    public static class Logger
    {
        public static string path =@"%PUBLIC%\ICPSDbgLog.txt";
        private static string REGKEY_PATH = @"SOFTWARE\Intel\ICPS";
        public static bool toTrace = false;
        public static void Init()
        {
            try
            { 
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(REGKEY_PATH);
                if (rk != null)
                {
                    // A missing value defaults to 0; a non-integer value makes the cast throw,
                    // which the empty catch swallows, leaving toTrace unchanged.
                    toTrace = (((int)rk.GetValue("App_EnableTraceLogs", 0)) == 1) ? true : false;
                }
                else
                {
                    toTrace = false;
                }
            }


            catch (Exception)
            {
               
            }

            if(toTrace)
            {   
                // The path is expanded here once, so changing path after Init does not redirect
                // the open listener.
                Trace.Listeners.Add(new TextWriterTraceListener(Environment.ExpandEnvironmentVariables(path)));
                Trace.AutoFlush = true;
            }
        }

        public static void Log(string msg)
        {
            if (toTrace)
            {
                Trace.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " > " + msg);
            }
            else
            {
                Console.WriteLine(msg);
            }
        }
        public static void Close()
        {
           // Closes all trace listeners, including the file listener added by Init.
           Trace.Close(); 
        }
    }
}
