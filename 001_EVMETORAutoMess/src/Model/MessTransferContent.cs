/*
 * Carries one outgoing message: its subject, number, text, receiver type, send status and original
 * text. The constructor sets the status to WaitSend, so every new instance starts out unsent.
 */
using EVMETOR.AutoMess.Comm;

namespace EVMETOR.AutoMess.Model
{
    public class MessTransferContent
    {
        public string Subject { get; set; }

        public string MessNo { get; set; }

        public string Message { get; set; }

        public CommonEnum.MessReceiveType ReceiveType { get; set; }

        public CommonEnum.MessSendStatus SendStatus { get; set; }

        public string OriginMessage { get; set; }

        public MessTransferContent()
        {
            this.SendStatus = CommonEnum.MessSendStatus.WaitSend;
        }
    }
}
