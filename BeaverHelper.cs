using System;
using ASCOM.Utilities;

namespace ASCOM.Beaver
{
    internal static class BeaverHelper
    {
        private static readonly TraceLogger traceLogger = new TraceLogger("", "BeaverStatus") { Enabled = true };

        /// <summary>
        /// Writes where the failure happened and the exception to the trace log.
        /// </summary>
        internal static void LogException(string where, Exception ex)
        {
            traceLogger.LogMessage(where, ex.ToString());
        }
    }
}
