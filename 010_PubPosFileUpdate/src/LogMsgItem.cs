/*
 * Holds one log message string so it can be passed around or stored as a single object.
 */
using System;
using System.Windows.Forms;

namespace PubPosFileUpdate
{
    /// <summary>
    /// 日志记录
    /// <para>2014-03-05</para>
    /// </summary>
    public class LogMsgItem
    {
        public LogMsgItem(String msg)
        {
            Msg = msg;
        }
        public string Msg { get; set; }
    }
}
