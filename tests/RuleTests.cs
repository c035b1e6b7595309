using System;
using System.Collections.Generic;
using System.Linq;
using Superstition.AI;
using Superstition.Buildings;
using Superstition.Core;
using Superstition.Example;
using Superstition.GameResources;
using Superstition.Processors;
using UnityEngine;
using Xunit;

// The game's managers are static singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Superstition.Tests
{
    // The rules that the jobs rest on.
    public class RuleTests
    {
        private class LoggedState : IState<List<string>>
        {
            private readonly string _name;

            public LoggedState(string name)
            {
                _name = name;
            }

            public void Enter(List<string> owner)
            {
                owner.Add("enter " + _name);
            }

            public void Exit(List<string> owner)
            {
                owner.Add("exit " + _name);
            }

            public void Execute(List<string> owner)
            {
            }

            public bool OnMessage(List<string> owner, Message message)
            {
                return false;
            }
        }

        private class Listener : IAgent
        {
            public int Id { get; set; }
            public bool Takes;
            public int Received;

            public bool HandleMessage(Message message)
            {
                Received++;
                message.Handled = Takes;
                return true;
            }

            public IStateMachine GetStateMachine()
            {
                return null;
            }
        }

        [Fact]
        public void StateMachineExitsTheOldStateEntersTheNewRevertsAndRefusesNull()
        {
            var log = new List<string>();
            var machine = new StateMachine<List<string>>(log);
            var first = new LoggedState("first");
            machine.ChangeState(first);
            machine.ChangeState(new LoggedState("second"));
            machine.RevertToPrevious();

            // The first ChangeState has no state to leave, so it logs only an enter. Later changes
            // exit the old state before entering the new one, and a revert re-enters the state it
            // replaced.
            Assert.Equal(new[] { "enter first", "exit first", "enter second", "exit second", "enter first" }, log);
            Assert.Same(first, machine.CurrentState);
            // A null state throws rather than leaving the machine without a state.
            Assert.Throws<InvalidOperationException>(() => machine.ChangeState(null));
        }

        [Fact]
        public void BroadcastStopsAtTheAgentThatHandlesItAndSendReachesOnlyItsReceiver()
        {
            var listeners = new[] { new Listener { Id = 1001 }, new Listener { Id = 1002, Takes = true }, new Listener { Id = 1003 } };
            foreach (var listener in listeners)
            {
                AgentManager.Instance.RegisterAgent(listener);
            }

            Assert.True(MessageDispatcher.Instance.BroadcastMessage(listeners[0], (byte)GameMessagesType.DayPassed));
            // The sender is not skipped, so listeners[0] receives its own broadcast. Delivery
            // stops at the listener that sets Handled, so 1003 gets nothing.
            Assert.Equal(new[] { 1, 1, 0 }, listeners.Select(listener => listener.Received));

            MessageDispatcher.Instance.SendMessage(new Message { ReceiverId = 1003 });
            Assert.Equal(new[] { 1, 1, 1 }, listeners.Select(listener => listener.Received));

            listeners[1].Takes = false;
            // With no listener setting Handled, the broadcast reaches everyone and reports false.
            Assert.False(MessageDispatcher.Instance.BroadcastMessage(listeners[0], (byte)GameMessagesType.DayPassed));
        }

        [Fact]
        public void FaithRisesByOneForTheUntroubledFallsByOneForEachTroubleAndStaysWithinBounds()
        {
            var village = Village.Load();
            var people = village.Villagers.ToArray();
            var troubles = new[] { new[] { false, false, false }, new[] { true, true, true }, new[] { true, false, false }, new[] { false, false, false } };
            var faiths = new[] { 5f, 5f, 0.5f, 10f };
            for (var i = 0; i < people.Length; i++)
            {
                people[i].Faith = faiths[i];
                people[i].IsSick = troubles[i][0];
                people[i].IsHungry = troubles[i][1];
                people[i].IsSad = troubles[i][2];
            }
            GameManager.Instance.GetProcessor<StatsProcessor>().ProcessDayStats();

            // Worked numbers: 5+1=6; 5-3=2; 0.5-1 is floored to 0; 10+1 is capped at 10. The loop
            // indexes these arrays by villager, so the loaded village must have exactly four
            // villagers.
            Assert.Equal(new[] { 6f, 2f, 0f, 10f }, people.Select(person => person.Faith));
        }

        [Fact]
        public void ReducingStatsAndManaFloorsAtZero()
        {
            Village.Load();
            ManaManager.Instance.ReduceMana(100);
            Assert.Equal(0, ManaManager.Instance.CurrentMana);

            var stats = new BuildingStatData();
            stats.AddFood(1f);
            stats.AddWood(1f);

            // 1-0.6 leaves 0.4, compared to three decimals because of float rounding.
            Assert.Equal(0.4f, stats.ReduceFood(0.6f), 3);
            // Only 0.4 is left, so taking 1 floors the stock at 0 instead of going negative.
            Assert.Equal(0f, stats.ReduceFood(1f));
            Assert.Equal(0f, stats.ReduceWood(2f));
            Assert.Equal(0f, stats.Wood);
        }

        [Fact]
        public void ManagerGivesTheClosestFilteredInstanceAndNullForAnUnknownType()
        {
            var manager = new GameObject().AddComponent<GameResourceManager>();
            var fields = new[] { 5f, 1f }.Select(x =>
            {
                var field = new GameObject().AddComponent<GrainField>();
                field.transform.position = new Vector3(x, 0f, 0f);
                manager.RegisterTypeInstance(field);
                return field;
            }).ToArray();
            var from = new GameObject().transform;

            // From the origin, the field at x=1 is nearer than the one at x=5.
            Assert.Same(fields[1], manager.GetClosestFilteredInstance<GrainField>(from, null));
            Assert.Same(fields[0], manager.GetClosestFilteredInstance<GrainField>(from, resource => resource != fields[1]));
            // No TreeResource was registered, so the lookup gives null rather than throwing.
            Assert.Null(manager.GetClosestFilteredInstance<TreeResource>(from, null));
        }
    }
}
