/*
 * House agent that owns food and wood stats, a typed state machine running
 * HouseBuildingGlobalState, and the people it spawns. The state machine is created during the base
 * Awake. In Start the house joins the stats processor, registers in BuildingManager, installs the
 * global state and spawns its residents.
 */
using System.Collections.Generic;
using Superstition.Agents;
using Superstition.AI;
using Superstition.Buildings.BuildingStates;
using Superstition.Buildings.Data;
using Superstition.Core;
using Superstition.Population;
using UnityEngine;

namespace Superstition.Buildings
{
    public class HouseBuilding : BaseBuilding, IAgentState
    {
        [SerializeField] private int _peopleCount;
        [SerializeField] private PlainPerson[] _personPrefabs;
        [SerializeField] private float _startRadius;

        [SerializeField] private BuildingStatData _buildingStats;

        public readonly List<PlainPerson> BuildingPeople = new List<PlainPerson>();
        public bool IsOnFire { get; set; }

        public BuildingStatData BuildingStats
        {
            get { return _buildingStats; }
        }

        public StateMachine<HouseBuilding> StateMachine { get; private set; }

        /// <summary>
        /// Called from the base Awake, so StateMachine is already set when Start uses it.
        /// </summary>
        protected override IStateMachine CreateStateMachine()
        {
            StateMachine = new StateMachine<HouseBuilding>(this);
            return StateMachine;
        }

        public void Start()
        {
            AgentSubManager.Instance.AddAgent(this);
            BuildingManager.Instance.RegisterTypeInstance(this);
            StateMachine.SetGlobalState(new HouseBuildingGlobalState());

            SpawnPeople();
        }

        private void SpawnPeople()
        {
            for (int i = 0; i < _peopleCount; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so each index is a
                // valid prefab slot.
                var index = Random.Range(0, _personPrefabs.Length);
                var person = Instantiate(_personPrefabs[index]);
                BuildingPeople.Add(person);
                person.ConnectToBuilding(Id);

                // Places each person within 1.5 sphere sizes of the house on the XZ plane; with
                // _sphereSize 2, the offset reaches up to 3 units.
                var offset = Random.insideUnitCircle * _sphereSize * 1.5f;
                person.transform.position = transform.position + new Vector3(offset.x, 0f, offset.y);

                var agent = person.GetComponent<UnityEngine.NavMeshAgent>();
                agent.enabled = true;
            }
        }

        public bool IsInRain { get; set; }

        public void Colorize()
        {

        }

        public void NeutralState()
        {

        }
    }
}
