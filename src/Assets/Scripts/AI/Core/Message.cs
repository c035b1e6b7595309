/*
 * Plain message record; states cast MessageType back to GameMessagesType when they handle it.
 */
namespace Superstition.AI
{
    public class Message
    {
        public int SenderId;
        public int ReceiverId;
        public byte MessageType;
        public object ExtraInfo;
        public bool Handled;
    }
}
