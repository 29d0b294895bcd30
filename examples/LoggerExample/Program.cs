/*
 * Initializes the logger, logs each command-line argument in order, then closes it.
 */
using UIUtils;

namespace LoggerExample
{
    internal class Program
    {
        static void Main(string[] args)
        {
            Logger.Init();
            foreach (string arg in args)
            {
                Logger.Log(arg);
            }
            Logger.Close();
        }
    }
}
