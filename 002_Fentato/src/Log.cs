using System;
using System.Diagnostics;

namespace Fentato
{
    /// <summary>
    /// Lines go to Logger when their category bits meet Categories. The categories are the bits of
    /// the caller's log flags (1 is the default category).
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// No lines are written while this is null.
        /// </summary>
        public static Logging Logger { get; set; }

        public static uint Categories { get; set; } = uint.MaxValue;

        public static void Trace(string message, uint category = 1)
        {
            Write(message, category);
        }

        /// <summary>
        /// Compiled into debug builds of the caller only.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Debug(string message, uint category = 1)
        {
            Write(message, category);
        }

        private static void Write(string message, uint category)
        {
            var logger = Logger;
            if (logger != null && (category & Categories) != 0)
            {
                logger.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + message);
            }
        }
    }
}
