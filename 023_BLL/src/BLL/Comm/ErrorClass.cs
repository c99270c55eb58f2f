using System;

namespace BLL
{
    /// <summary>
    /// Error callback of the send services: logs the message and asks the owner to "Start" or "Stop" the named timer.
    /// </summary>
    public class ErrorClass
    {
        private readonly Action<string, string> timerAction;

        public ErrorClass(Action<string, string> timerAction)
        {
            this.timerAction = timerAction;
        }

        public void GetMessing(string msg, string timerName, string state)
        {
            ErrorLog.WriteErrorLog(msg);
            if (timerAction != null)
            {
                timerAction(timerName, state);
            }
        }
    }
}
