/*
 * Applies continuous and per-period stat changes to the registered agents. Process is skipped
 * while CycleProcessor is in a week event; otherwise it marks people in rain as sick and drains
 * each house's food and wood, setting hunger and sickness on the house's occupants.
 * ProcessDayStats turns each person's conditions into a faith change, and ProcessWeekStats
 * converts faith into mana.
 */
using System.Collections.Generic;
using Superstition.Agents;
using Superstition.Buildings;
using Superstition.Core;
using Superstition.Population;
using Superstition.Processors.Interfaces;
using UnityEngine;

namespace Superstition.Processors
{
    public class StatsProcessor : IProcessor
    {
        private const float DAY_FOOD_REDUCTION = 0.5f;
        private const float DAY_WOOD_REDUCTION = 0.5f;


        /// <summary>
        /// The list is not filtered for duplicates, so an agent added twice is processed twice.
        /// </summary>
        public readonly IList<IAgentState> Agents = new List<IAgentState>();
        
        public bool ShouldProcess()
        {
            return true;
        }

        public void Setup()
        {
            
        }

        public void Process()
        {
            if (GameManager.Instance.GetProcessor<CycleProcessor>().WeekEvent)
            {
                return;
            }

            foreach (var agent in Agents)
            {
                var plainPerson = agent as PlainPerson;
                if (plainPerson != null && plainPerson.IsInRain)
                {
                    // The rain branch only ever sets sickness. A house handled later in the same
                    // loop can overwrite IsSick for its occupants, so the outcome depends on the
                    // order of Agents.
                    plainPerson.IsSick = true;
                }
                var house = agent as HouseBuilding;
                if (house != null)
                {
                    // Each call removes 0.5 × fixedDeltaTime / 10. With a fixedDeltaTime of 0.02
                    // that is 0.001, so 500 calls (10 seconds of fixed steps) remove 0.5, which is
                    // one day's share.
                    var foodLeft = house.BuildingStats.ReduceFood(DAY_FOOD_REDUCTION * Time.fixedDeltaTime / CycleProcessor.DAY_CYCLE);
                    var woodLeft = house.BuildingStats.ReduceWood(DAY_WOOD_REDUCTION * Time.fixedDeltaTime / CycleProcessor.DAY_CYCLE);

                    var isHungry = foodLeft <= 0;
                    foreach (var person in house.BuildingPeople)
                    {
                        person.IsHungry = isHungry;
                    }
                    
                    // Sickness follows wood. When wood runs out everyone in the house becomes
                    // sick, and while wood remains any earlier sickness is cleared.
                    var isSick = woodLeft <= 0;
                    foreach (var person in house.BuildingPeople)
                    {
                        person.IsSick = isSick;
                    }
                }
            }
        }

        public void AddAgent(IAgentState agentState)
        {
            Agents.Add(agentState);
        }
        
        public void ProcessDayStats()
        {
            foreach (var agent in Agents)
            {
                var plainPerson = agent as PlainPerson;
                if (plainPerson != null)
                {
                    // Being sick, hungry or sad each costs one faith, and having none of them
                    // gains one. For example, sick and hungry gives -2, and all three gives -3.
                    int statsChange = 0;

                    if (plainPerson.IsSick)
                    {
                        statsChange--;
                    }

                    if (plainPerson.IsHungry)
                    {
                        statsChange--;
                    }

                    if (plainPerson.IsSad)
                    {
                        statsChange--;
                    }

                    if (statsChange == 0)
                    {
                        statsChange = 1;
                    }
                    plainPerson.Faith += statsChange;
                }
            }
        }

        public void ProcessWeekStats()
        {
            foreach (var agent in Agents)
            {
                var plainPerson = agent as PlainPerson;
                if (plainPerson != null)
                {
                    // The int cast truncates toward zero, so a faith of 2.7 adds 2 mana and a
                    // faith of -1.5 passes -1.
                    ManaManager.Instance.AddMana((int)plainPerson.Faith);
                }
            }
        }
    }
}
