using System;

namespace Norremex
{
    /// <summary>
    /// 訊息類型
    /// </summary>
    public enum LogMsgType { Incoming, Outgoing, Normal, Warning, Error }

    /// <summary>
    /// Console log. MainWindow turns it off once the window is built.
    /// </summary>
    public static class Log
    {
        public static bool LogState = true;

        public static void ToConsole(LogMsgType msgType, string msg)
        {
            if (!LogState)
                return;

            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + msgType + "] " + msg);
        }
    }
}
