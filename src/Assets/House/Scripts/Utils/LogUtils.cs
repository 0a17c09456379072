/*
 * Keeps log entries in memory through a shared instance that is created on first use. Push appends
 * an entry with its text, stack trace and type. Logs returns the live list itself, so callers see
 * later entries and can change the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.House.Scripts.Utils
{
    /// <summary>
    /// 调试工具
    /// </summary>
    public class LogUtils
    {
        public class LogItem
        {
            public string Content;
            public string StackTrace;
            public LogType LogType;
        }

        private static LogUtils _ins;

        private List<LogItem> _logs = new List<LogItem>();

        public LogUtils()
        {

        }

        /// <summary>
        /// The public constructor can still make separate instances, each with its own list.
        /// </summary>
        public static LogUtils Instance()
        {
            if (_ins == null)
            {
                _ins = new LogUtils();
            }

            return _ins;
        }

        public List<LogItem> Logs()
        {
            return _logs;
        }

        public void Push(string content, string stackTrace, LogType logType)
        {
            LogItem item = new LogItem()
            {
                LogType = logType,
                Content = content,
                StackTrace = stackTrace,
            };

            _logs.Add(item);
        }
    }
}
