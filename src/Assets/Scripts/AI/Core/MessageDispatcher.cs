/*
 * Delivers messages to agents registered with AgentManager: a direct send looks up its receiver by
 * id, and a broadcast offers the message to each agent in registration order until one marks it
 * handled.
 */
namespace Superstition.AI
{
    public class MessageDispatcher
    {
        private static MessageDispatcher _instance;

        public static MessageDispatcher Instance
        {
            get { return _instance ?? (_instance = new MessageDispatcher()); }
        }

        public void SendMessage(Message message)
        {
            // A receiver id with no registered agent drops the message silently.
            var receiver = AgentManager.Instance.GetAgent(message.ReceiverId);
            if (receiver != null)
            {
                receiver.HandleMessage(message);
            }
        }

        // Hands the message to each agent in turn until one handles it.
        public bool BroadcastMessage(Message message)
        {
            foreach (var agent in AgentManager.Instance.Agents)
            {
                agent.HandleMessage(message);
                if (message.Handled)
                {
                    break;
                }
            }
            return message.Handled;
        }

        public bool BroadcastMessage(IAgent sender, byte messageType)
        {
            // The broadcast never reads ReceiverId, so the caller learns only whether some agent
            // handled the message.
            return BroadcastMessage(new Message
            {
                SenderId = sender.Id,
                ReceiverId = -1,
                MessageType = messageType,
            });
        }
    }
}
