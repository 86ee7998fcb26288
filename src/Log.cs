/*
 * Collects timestamped log lines, each with a colour chosen from its text, into one list shared by
 * all threads. AVRdude's handlers write to it from background threads while the process runs, so
 * every access to output takes its lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;

namespace ULRS_config
{
    public static class Log
    {
        public static void WriteLine(string s)
        {
            StringBuilder full = new StringBuilder(200);
            full.Append(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss"));
            full.Append(" ");
            full.AppendLine(s);
            LogEvent logEvent = default(LogEvent);
            
            logEvent.text = full;

            // Green marks the line avrdude prints when it finishes, and red marks the sync and
            // unexpected-response messages it prints on failure.
            if (full.ToString().Contains("avrdude.exe done."))
            {
                logEvent.color = Color.Green;
                
            }
            else if(full.ToString().Contains("not in sync") || full.ToString().Contains("something unexpected"))
            {
                logEvent.color = Color.Red;
                

            }
            else
            {
                logEvent.color = Color.Gray;
            }

            lock (Log.output)
            {
                Log.output.Add(logEvent);
            }
            
        }

        /// <summary>
        /// Anyone reading or clearing this list must lock on it, as WriteLine does.
        /// </summary>
        public static List<LogEvent> output = new List<LogEvent>();
    }

    public struct LogEvent
    {
        public StringBuilder text;
        public Color color;
    }

}
