/*
 * Generic state hooks for an owner: enter, exit, per-step execute and message handling.
 */
namespace Superstition.AI
{
    public interface IState<T> where T : class 
    {
        void Enter(T owner);

        void Exit(T owner);

        void Execute(T owner);
        bool OnMessage(T owner, Message message);
    }
}
