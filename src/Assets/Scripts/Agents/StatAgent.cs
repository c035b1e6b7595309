/*
 * Per-agent stat holder (rain flag, hunger, sickness, joy) that area effects collect through
 * IAgentState; Colorize tints the renderer red and NeutralState resets it to white.
 */
using Superstition.Agents;
using UnityEngine;

namespace Superstition.Agents
{
    public class StatAgent : MonoBehaviour, IAgentState
    {
        public bool IsInRain { get; set; }
        public int Hunger { get; set; }
        public int Sick { get; set; }
        public int Joy { get; set; }

        public void Colorize()
        {
            GetComponent<Renderer>().material.color = Color.red;
        }

        public void NeutralState()
        {
            GetComponent<Renderer>().material.color = Color.white;
        }
    }
}
