/*
 * A transfer message whose preview reads as the sender handing StudentName over to the receiver,
 * built from the three names.
 */
using FENVEVEX.QL.Common;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 转接消息
    /// </summary>
    public class QLTransferMessage : QLMessage
    {
        public QLTransferMessage()
        {
            MessageType = Enums.QLMessageType.Transfer;
        }

        public string StudentName { get; set; }

        public override string GetPreviewMessage()
        {
            return SenderName + "将" + StudentName + "转接给" + ReceiverName;
        }
    }
}
