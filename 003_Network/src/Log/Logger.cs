/*
 * Singleton that fans log lines out to every writer in its list whose EnableLoggingLevel the
 * message's LogTypes value reaches.
 */
using System;
using System.Collections.Generic;

namespace OwlLibForUnity.Log
{
    /// <summary>
    /// 등록된 ILogWriter 들에게 로그를 나눠주는 싱글톤
    /// </summary>
    public sealed class Logger
    {
        public static readonly Logger Instance = new Logger();

        readonly List<ILogWriter> m_Writers = new List<ILogWriter>();

        public void Write(LogTypes logType, UInt16 logId, String format, params object[] args)
        {
            // The lock is held while each writer runs, so a slow writer delays every other thread
            // that logs.
            lock (m_Writers)
            {
                foreach (ILogWriter writer in m_Writers)
                {
                    // This relies on LogTypes ordering by severity. The format string is re-run
                    // for each writer that passes.
                    if (logType >= writer.EnableLoggingLevel)
                        writer.Write(logType, logId, String.Format(format, args));
                }
            }
        }
    }
}
