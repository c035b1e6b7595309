/*
 * AI agent with an integer id that accepts messages and exposes its state machine.
 */
namespace Superstition.AI
{
    public interface IAgent
    {
        int Id { get; }
        bool HandleMessage(Message message);
        IStateMachine GetStateMachine();
    }
    
}
