/*
 * Feeds agents to the StatsProcessor. Setup forwards the IAgentState of each GameObject listed in
 * the inspector, and AddAgent lets agents created later, such as houses in their Start, join
 * directly.
 */
using System.Collections.Generic;
using Superstition.Agents;
using Superstition.Processors;
using Superstition.Scripts.UI;
using UnityEngine;

namespace Superstition.Core
{
    public class AgentSubManager : MonoBehaviour
    {
        public static AgentSubManager Instance;
        [SerializeField] private List<GameObject> _agents;

        protected void Awake()
        {
            Instance = this;
        }

        public void Setup()
        {
            foreach (var maybePerson in _agents)
            {
                var state = maybePerson.GetComponent<IAgentState>();
                AddAgent(state);
            }
        }

        /// <summary>
        /// Looks up the processor on every call, so GameManager must have run its Awake first.
        /// </summary>
        public void AddAgent(IAgentState agentState)
        {
            var statsProc = GameManager.Instance.GetProcessor<StatsProcessor>();
            statsProc.AddAgent(agentState);
        }
    }
}
