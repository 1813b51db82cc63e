// Stand-in for the ASCOM Platform's ASCOM.Utilities.TraceLogger: writes each enabled line to standard error.
using System;

namespace ASCOM.Utilities
{
    public class TraceLogger
    {
        private readonly string logFileType;

        public TraceLogger(string logFileName, string logFileType)
        {
            this.logFileType = logFileType;
        }

        public bool Enabled { get; set; }

        public void LogMessage(string identifier, string message)
        {
            if (Enabled)
                Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + logFileType + " " + identifier + ": " + message);
        }
    }
}
