/*
 * Gives each agent a sequential id, builds its state machine through an overridable factory,
 * registers with AgentManager, and passes per-frame updates and incoming messages to that machine.
 */
using UnityEngine;

namespace Superstition.AI
{
    public class AIAgent : MonoBehaviour, IAgent
    {
        protected IStateMachine _stateMachine;
        /// <summary>
        /// Shared by every AIAgent subclass, so houses, churches and other agents draw ids from one
        /// sequence that starts at 0.
        /// </summary>
        private static int _globalAgentId = 0;

        protected void Awake()
        {
            Id = _globalAgentId;
            _globalAgentId++;

            _stateMachine = CreateStateMachine();

            AgentManager.Instance.RegisterAgent(this);
        }

        public int Id { get; private set; }

        protected virtual void Update()
        {
            _stateMachine.Update();
        }

        protected virtual IStateMachine CreateStateMachine()
        {
            return new StateMachine<AIAgent>(this);
        }

        public bool HandleMessage(Message message)
        {
            return GetStateMachine().HandleMessage(message);
        }

        public IStateMachine GetStateMachine()
        {
            return _stateMachine;
        }
    }
}
