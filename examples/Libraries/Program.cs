/*
 * Dispatches to one example class, named by the first argument, and returns 0 after it runs. A
 * missing or unknown name prints the usage line and returns 1.
 */
using System;

namespace Examples
{
    /// <summary>
    /// Runs one library's example by name: core, security, utils or reports.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // No argument maps to the empty string, which matches no case.
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "core": CoreExample.Run(); return 0;
                case "security": SecurityExample.Run(); return 0;
                case "utils": UtilsExample.Run(); return 0;
                case "reports": ReportsExample.Run(); return 0;
                default:
                    Console.WriteLine("usage: Libraries.exe core|security|utils|reports");
                    return 1;
            }
        }
    }
}
