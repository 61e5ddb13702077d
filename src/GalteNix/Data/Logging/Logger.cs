/*
 * Appends timestamped lines to one log file, filtered against a level threshold that callers can
 * change through the public field.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace GalteNix.Data.Logging
{
    /// <summary>
    /// Appends to the log file: exceptions from level 1 up, status lines from level 2 up.
    /// </summary>
    public sealed class Logger
    {
        public int loggingLevel = 1;

        private readonly string _path;

        public Logger(string path)
        {
            _path = path;
        }

        public void LogException(Exception exception)
        {
            Write(1, exception.ToString());
        }

        public void LogStatus(string status)
        {
            Write(2, status);
        }

        /// <summary>
        /// Synchronized locks the instance, so concurrent callers append one whole line at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void Write(int level, string text)
        {
            // Level 0 logs nothing; at the default 1 only exceptions pass, since status lines are
            // written at level 2.
            if (loggingLevel >= level)
            {
                File.AppendAllText(_path, string.Format("{0:u} {1}{2}", DateTime.Now, text, Environment.NewLine));
            }
        }
    }
}
