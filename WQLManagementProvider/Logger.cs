/*
 * Writes lines to standard output through one shared instance; every message goes through
 * string.Format, so literal braces must be doubled.
 */
using System;

namespace WQLManagementProvider
{
    class Logger
    {
        private static Logger instance = new Logger();

        internal static Logger Instance()
        {
            return instance;
        }

        internal void WriteLine(string msg, params object[] list)
        {
            Console.Out.WriteLine(string.Format(msg, list));
        }

        internal void WriteLine()
        {
            Console.Out.WriteLine();
        }
    }
}
