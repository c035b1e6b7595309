/*
 * Agent state shared by area effects and StatsProcessor, holding whether the agent is in rain.
 */
namespace Superstition.Agents
{
    public interface IAgentState
    {
        bool IsInRain { get; set; }
    }
}
