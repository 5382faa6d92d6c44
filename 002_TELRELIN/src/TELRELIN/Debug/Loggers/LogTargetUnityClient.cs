/*
 * Log target that appends every message as "[type] message" to a daily file under
 * persistentDataPath/logs. Warnings and errors are also sent to the Unity console, while notices
 * go only to the file.
 */
using System;
using System.IO;
using UnityEngine;

namespace TELRELIN.Debug.Loggers
{
    public class LogTargetUnityClient : ILogTarget
    {
        /// <summary>
        /// The path is computed once, when the instance is created.
        /// </summary>
        readonly string LogsDirectoryPath =  Application.persistentDataPath + "/logs/";

        /// <summary>
        /// 通知系
        /// </summary>
        public void Notice(string message)
        {
            AddToConsole(message, "Notice");
            Write(message, "Notice");
        }

        /// <summary>
        /// 警告系
        /// </summary>
        public void Warning(string message)
        {
            UnityEngine.Debug.LogWarning(message);
            AddToConsole(message, "Warning");
            Write(message, "Warning");
        }

        /// <summary>
        /// エラー系
        /// </summary>
        public void Error(string message)
        {
            UnityEngine.Debug.LogError(message);
            AddToConsole(message, "Error");
            Write(message, "Error");
        }

        void AddToConsole(string message, string type)
        {
        }

        /// <summary>
        /// Creates the logs directory if it is missing, then opens the file in append mode so each
        /// day's file keeps growing. The file is named by the local date in yyyyMMdd form. The file
        /// is opened and closed on every call.
        /// </summary>
        void Write(string message, string type)
        {
            if (!Directory.Exists(LogsDirectoryPath))
            {
              Directory.CreateDirectory(LogsDirectoryPath);
            }

            using (StreamWriter writer = new StreamWriter(LogsDirectoryPath +
                                          DateTime.Now.ToString("yyyyMMdd") + ".log", true))
            {
                writer.WriteLine("[" + type + "] " + message);
            }
        }
    }
}
