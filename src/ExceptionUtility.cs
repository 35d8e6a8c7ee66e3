/*
 * Appends each exception, followed by every inner exception in turn, to a text file under
 * App_Data, and separately sends a one-line error to the trace listeners.
 */
using System;
using System.IO;
using System.Web;

namespace EllaBex
{
    /// <summary>Writes exceptions to App_Data/ErrorLog.txt and reports them to the system operators.</summary>
    public sealed class ExceptionUtility
    {
        /// <summary>
        /// Concurrent requests append to the same file, so writes are serialized within this
        /// process.
        /// </summary>
        static readonly object logLock = new object();

        public static void LogException(Exception exc, string source)
        {
            // Needs HttpContext.Current, so outside a request this line throws.
            string logFile = HttpContext.Current.Server.MapPath("~/App_Data/ErrorLog.txt");
            lock (logLock)
            {
                using (StreamWriter sw = new StreamWriter(logFile, true))
                {
                    sw.WriteLine("********** {0} **********", DateTime.Now);
                    sw.WriteLine("Source: {0}", source);
                    // Walks the InnerException chain outermost first; each level writes type,
                    // message and stack trace.
                    for (Exception e = exc; e != null; e = e.InnerException)
                    {
                        sw.WriteLine("Exception Type: {0}", e.GetType());
                        sw.WriteLine("Exception: {0}", e.Message);
                        sw.WriteLine("Stack Trace: {0}", e.StackTrace);
                    }
                }
            }
        }

        public static void NotifySystemOps(Exception exc)
        {
            System.Diagnostics.Trace.TraceError("EllaBex error {0}: {1}", exc.GetType(), exc.Message);
        }
    }
}
