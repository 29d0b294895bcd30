/*
 * Starts ICPS.exe from this program's own folder with the "-minimized" argument, then returns
 * without waiting for it.
 */
using System.Diagnostics;
using System.IO;

namespace ICMTray
{
    internal class Program
    {
        static string ICMStr = ".\\ICPS.exe";

        static void Main(string[] args)
        {
            // File path to binary file
            string currentPath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            string ICMExe = Path.Combine(currentPath, ICMStr);

            // Removes the ".\" segment, so "C:\App\.\ICPS.exe" becomes "C:\App\ICPS.exe".
            string ICMFullPath = Path.GetFullPath(ICMExe);


            Process.Start(ICMFullPath, "-minimized");
        }

    }
}
