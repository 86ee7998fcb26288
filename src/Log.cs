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
            
            logEvent.s = full;

            if (full.ToString().Contains("avrdude.exe done."))
            {
                logEvent.c = Color.Green;
                
            }
            else if(full.ToString().Contains("not in sync") || full.ToString().Contains("something unexpected"))
            {
                logEvent.c = Color.Red;
                

            }
            else
            {
                logEvent.c = Color.Gray;
            }

            lock (Log.output)
            {
                Log.output.Add(logEvent);
            }
            
        }

        public static List<LogEvent> output = new List<LogEvent>();
    }

    public struct LogEvent
    {
        public StringBuilder s;
        public Color c;
    }

}
