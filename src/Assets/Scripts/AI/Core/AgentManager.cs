/*
 * Keeps one lazily created, process-wide list of agents, which message dispatch looks up by id or
 * walks in registration order.
 */
using System.Collections.Generic;

namespace Superstition.AI
{
    public class AgentManager
    {
        private static AgentManager _instance;

        private readonly List<IAgent> _agents = new List<IAgent>();

        public static AgentManager Instance
        {
            get { return _instance ?? (_instance = new AgentManager()); }
        }

        public IList<IAgent> Agents
        {
            get { return _agents; }
        }

        public void RegisterAgent(IAgent agent)
        {
            _agents.Add(agent);
        }

        /// <summary>
        /// Gives the first registered agent with that id, or null if there is none, so a later
        /// agent with a duplicate id is never found here.
        /// </summary>
        public IAgent GetAgent(int id)
        {
            return _agents.Find(agent => agent.Id == id);
        }
    }
}
