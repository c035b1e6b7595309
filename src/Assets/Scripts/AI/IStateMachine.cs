/*
 * State machine with an update call and a message handler that returns a flag.
 */
namespace Superstition.AI
{
    public interface IStateMachine
    {
        void Update();

        bool HandleMessage(Message message);
    }
}
