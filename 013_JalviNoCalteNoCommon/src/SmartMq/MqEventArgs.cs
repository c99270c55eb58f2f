/*
 * Event arguments that carry one object of any type, set only by the constructor and read-only
 * afterwards.
 */
using System;

namespace JalviNo.CalteNo.Common.SmartMq {
    public class MqEventArgs : EventArgs {
        public object Data{ get; private set; }
        public MqEventArgs(object data) {
            this.Data = data;
        }
    }
}
