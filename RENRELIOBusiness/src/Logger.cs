/*
 * Console-only logging: exceptions write just their stack trace, and WriteLine prints the given
 * text followed by a millisecond timestamp.
 */
using System;

namespace RENRELIO.Business
{
    public class Logger
    {
        public static void Log(Exception ex)
        {
            Console.WriteLine(ex.StackTrace);
        }
        public static void WriteLine(string prefix)
        {
            Console.WriteLine(prefix + " : " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
        }
    }
}
