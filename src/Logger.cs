/*
 * Writes messages to the Windows Application event log under the source ObteLix. Three public
 * entry points differ only in the severity code they pass to one private writer.
 */
using System;
using System.Diagnostics;

namespace ObteLix
{
    public class Logger
    {
        /// <summary>
        /// Only the exception's Message is recorded, not its type or stack trace.
        /// </summary>
        public static void LogError(Exception exc)
        {
            WriteToEventLog(exc.Message, -1);
        }
        public static void LogError(string msg)
        {
            WriteToEventLog(msg, -1);
        }
        public static void LogWarning(string msg)
        {
            WriteToEventLog(msg, 0);
        }
        public static void LogInfo(string msg)
        {
            WriteToEventLog(msg, 1);
        }

        static void WriteToEventLog(string msg, int logType)
        {
            try
            {
                EventLog log = new EventLog();
                log.Log = "Application";
                log.Source = "ObteLix";

                // Code -1 gives Error, 0 gives Warning and any other value Information. Every
                // exception, such as a failed write, is swallowed, so logging never throws to its
                // caller.
                if (logType == -1)
                    log.WriteEntry(msg, EventLogEntryType.Error);
                else if (logType == 0)
                    log.WriteEntry(msg, EventLogEntryType.Warning);
                else
                    log.WriteEntry(msg, EventLogEntryType.Information);

                log.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
