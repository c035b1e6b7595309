using System;
using System.Linq;
using Superstition.AI;
using Superstition.Core;
using Superstition.Population;
using Superstition.Example;
using Superstition.Population.PlainPersonStates;
using Superstition.Processors;
using UnityEngine;
using Xunit;

namespace Superstition.Tests
{
    // One test a job of the game, played on the example's village as the player plays it.
    public class JobTests
    {
        private static void Until(Village village, Func<bool> condition, float seconds)
        {
            for (var waited = 0f; !condition() && waited < seconds; waited += 0.1f)
            {
                village.Play("wait 0.1");
            }
            Assert.True(condition());
        }

        private static bool AtChurch(PlainPerson person)
        {
            return person.StateMachine.CurrentState is WeekEndedState && person.transform.position.magnitude <= 2.2f;
        }

        [Fact]
        public void StartShowsDayZeroAndTheStartingManaAndEachHouseSpawnsItsVillagers()
        {
            var village = Village.Load();

            Assert.Equal("0", village.DayText.text);
            Assert.Equal(30f, village.ManaSlider.value);
            // Spawned within 3 of the house; the one sent for grain has walked one frame (0.1) since.
            foreach (var house in village.Houses)
            {
                Assert.Equal(2, house.BuildingPeople.Count);
                Assert.All(house.BuildingPeople, person => Assert.True(person.ConnectedToHouseId == house.Id
                    && (person.transform.position - house.transform.position).magnitude <= 3.1f));
            }
            Assert.All(village.Houses[0].BuildingPeople, person => Assert.IsType<IdleState>(person.StateMachine.CurrentState));
            Assert.Equal(UnityEngine.Object.FindObjectsOfType<AIAgent>().Length, AgentManager.Instance.Agents.Count);
        }

        [Fact]
        public void HousesUseUpFoodAndWoodAndTheirVillagersShowHungrySickOrHappy()
        {
            var village = Village.Load();
            village.Play("wait 1");

            Assert.Equal(2f - 0.051f, village.Houses[0].BuildingStats.Food, 3);
            Assert.Equal(2f - 0.051f, village.Houses[1].BuildingStats.Wood, 3);
            Assert.All(village.Houses[0].BuildingPeople, person => Assert.Equal(new[] { "sick" }, Village.Icons(person)));
            Assert.All(village.Houses[1].BuildingPeople, person => Assert.Equal(new[] { "hungry" }, Village.Icons(person)));
            village.Play("wait 5");
            Assert.All(village.Houses[1].BuildingPeople, person => Assert.Equal(new[] { "happy" }, Village.Icons(person)));
        }

        [Fact]
        public void OneVillagerFetchesFromTheClosestFullFieldAndAHouseWithNoneAsksAgainLater()
        {
            var village = Village.Load();
            var hungry = village.Houses[1];
            var field = village.Resources[1];

            Assert.Single(hungry.BuildingPeople, person => person.StateMachine.CurrentState is GoToGrain);
            Until(village, () => !field.IsFull, 3f);
            Assert.True(field.GetComponent<AudioSource>().isPlaying);
            Assert.True(village.Resources[0].IsFull);
            Until(village, () => hungry.BuildingStats.Food > 0.9f, 3f);
            Assert.All(hungry.BuildingPeople, person => Assert.IsType<IdleState>(person.StateMachine.CurrentState));
            village.Play("wait 20");
            Assert.True(field.IsFull);

            // House 0 has no wood and the trees grow until 30 s: its villagers stay idle, then one fetches.
            // Fires are held off: one on the house would keep him waiting with the wood.
            Assert.Equal(0f, village.Houses[0].BuildingStats.Wood);
            AffectorManager.Instance.PauseAffectors();
            Until(village, () => village.Houses[0].BuildingStats.Wood > 0.9f, 20f);
        }

        [Fact]
        public void EachDayTheTopBarCountsItAndFaithFallsForTheTroubled()
        {
            var village = Village.Load();
            Until(village, () => village.DayText.text == "2", 25f);

            Assert.All(village.Houses[0].BuildingPeople, person => Assert.Equal(9f, person.Faith));
            Assert.All(village.Houses[1].BuildingPeople, person => Assert.Equal(10f, person.Faith));
        }

        [Fact]
        public void WeekEndAddsFaithToManaGathersVillagersAtChurchThenDaysAndFiresResume()
        {
            var village = Village.Load();
            var cycle = GameManager.Instance.GetProcessor<CycleProcessor>();
            village.Play("wait 10.1");

            Assert.Equal(1, cycle.TotalDays);
            Assert.Equal(70, ManaManager.Instance.CurrentMana);
            Assert.All(village.Villagers, person => Assert.IsType<WeekEndedState>(person.StateMachine.CurrentState));
            Until(village, () => village.Villagers.All(AtChurch), 3f);
            Assert.DoesNotContain(village.Houses, house => house.IsOnFire);
            Until(village, () => village.Villagers.All(person => !(person.StateMachine.CurrentState is WeekEndedState)), 3f);
            Assert.Equal(70f, village.ManaSlider.value);
            Assert.False(cycle.WeekEvent);
            Until(village, () => village.Houses.Any(house => house.IsOnFire), 1f);
            Until(village, () => cycle.TotalWeeks == 2, 35f);
            Assert.Equal(4, cycle.TotalDays);

            // Two villagers far afield miss this gathering; the next one still ends when half have arrived.
            var far = village.Houses[1].BuildingPeople;
            far.ForEach(person => person.transform.position = new Vector3(60f, 0f, 0f));
            Until(village, () => !cycle.WeekEvent, 4f);
            Until(village, () => cycle.TotalWeeks == 3, 35f);
            far.ForEach(person => person.transform.position = new Vector3(60f, 0f, 0f));
            Until(village, () => !cycle.WeekEvent, 4f);
        }

        [Fact]
        public void AFireCallsItsHousesIdleVillagersHomeUntilItBurnsOut()
        {
            var village = Village.Load();
            Until(village, () => village.Houses.Any(house => house.IsOnFire), 6f);
            var burning = village.Houses.Single(house => house.IsOnFire);
            village.Play("wait 1");

            Assert.All(burning.BuildingPeople, person => Assert.IsType<PutOutFireOnHouse>(person.StateMachine.CurrentState));
            Assert.All(village.Houses.Single(house => house != burning).BuildingPeople, person => Assert.IsType<IdleState>(person.StateMachine.CurrentState));
            Until(village, () => !burning.IsOnFire, 4f);
            village.Play("wait 0.1");
            Assert.All(burning.BuildingPeople, person => Assert.IsType<IdleState>(person.StateMachine.CurrentState));
        }

        [Fact]
        public void RainCostsManaRefillsFieldsSickensVillagersPutsOutFiresAndIsRefusedWithoutMana()
        {
            var village = Village.Load();
            var field = village.Resources[1];
            var center = new Vector3(10f, 0f, 5f);
            Until(village, () => !field.IsFull, 3f);
            village.Play("toggle rain");
            Assert.True(village.TopUI.IsIconSelected);
            village.Play("click 10 5");
            Assert.Equal(10f, village.ManaSlider.value);
            village.Play("wait 0.1");

            Assert.True(field.IsFull);
            var wet = village.Villagers.Where(person => (person.transform.position - center).magnitude <= 5f).ToList();
            Assert.NotEmpty(wet);
            Assert.All(wet, person => Assert.True(person.IsInRain && Village.Icons(person).Contains("sick")));

            var effects = GameManager.Instance.GetProcessor<AreaProcessor>().Effects;
            village.Play("toggle rain");
            Assert.False(village.TopUI.IsIconSelected);
            village.Play("click 10 5");
            Assert.Equal(10, ManaManager.Instance.CurrentMana);
            Assert.Single(effects);

            village.Play("wait 3");
            Assert.Empty(effects);
            Assert.All(village.Villagers.Where(person => (person.transform.position - center).magnitude <= 6f), person => Assert.False(person.IsInRain));

            Until(village, () => ManaManager.Instance.CurrentMana >= 20 && village.Houses.Any(house => house.IsOnFire), 15f);
            var burning = village.Houses.Single(house => house.IsOnFire);
            village.Play("toggle rain");
            village.Play(FormattableString.Invariant($"click {burning.transform.position.x} 0"));
            village.Play("wait 0.1");
            Assert.False(burning.IsOnFire);
        }

        [Fact]
        public void HealIsRefusedWithoutManaAndHealsTheSickInsideForItsCost()
        {
            var village = Village.Load();
            foreach (var command in new[] { "toggle rain", "click 50 50", "toggle heal", "click 50 50", "toggle heal", "click 50 50" })
            {
                village.Play(command);
            }
            Assert.False(village.TopUI.IsIconSelected);
            Assert.Equal(0, ManaManager.Instance.CurrentMana);

            var sick = village.Houses[0].BuildingPeople;
            Until(village, () => sick.All(AtChurch), 13f);
            Assert.All(sick, person => Assert.True(person.IsSick));
            village.Play("toggle heal");
            village.Play("click 0 0");
            village.Play("wait 0.2");
            Assert.All(sick, person => Assert.Equal(new[] { "happy" }, Village.Icons(person)));
            Assert.Equal(30, ManaManager.Instance.CurrentMana);
        }

        [Fact]
        public void TheMouseAtAScreenEdgeScrollsTheCameraNeverPastItsBounds()
        {
            var village = Village.Load();
            village.Play("mouse 800 300");
            village.Play("wait 1");
            Assert.Equal(5f, village.Camera.transform.position.x);

            village.Play("mouse 400 0");
            village.Play("wait 0.1");
            Assert.Equal(5f, village.Camera.transform.position.x);
            Assert.Equal(-7.5f, village.Camera.transform.position.z);
        }

        [Fact]
        public void EachVillagersUiLooksAtTheMainCameraWithItsTilt()
        {
            var village = Village.Load();

            foreach (var person in village.Villagers)
            {
                var look = village.Camera.transform.position - person.transform.position;
                var facing = Quaternion.Euler(20f, (MathF.Atan2(look.x, look.z) * 180f / MathF.PI + 360f) % 360f, 0f);
                Assert.Equal(facing.x, person.transform.rotation.x, 2);
                Assert.Equal(facing.y, person.transform.rotation.y, 2);
            }
        }

        [Fact]
        public void ListedStatAgentsAreTrackedAndPaintTheirRenderer()
        {
            var village = Village.Load();
            var material = village.StatAgent.GetComponent<Renderer>().material;

            Assert.Contains(village.StatAgent, GameManager.Instance.GetProcessor<StatsProcessor>().Agents);
            village.StatAgent.Colorize();
            Assert.Equal(Color.red, material.color);
            village.StatAgent.NeutralState();
            Assert.Equal(Color.white, material.color);
        }

        [Fact]
        public void TheTestClickMakesRainWithNoSpellAndNoMana()
        {
            var village = Village.Load();
            village.Play("testclick 0 10");
            village.Play("wait 0.1");

            Assert.True(village.StatAgent.IsInRain);
            Assert.Equal(30, ManaManager.Instance.CurrentMana);
        }
    }
}
