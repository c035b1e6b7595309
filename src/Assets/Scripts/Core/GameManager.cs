/*
 * Central loop that owns the game's processors, keyed by their concrete type. Awake creates them
 * and hooks up the cycle processor's day and week events. Start sets them up, then sets up the
 * agent and effect sub-managers and shows the day count, and FixedUpdate calls Process on each. A
 * finished week runs the week stats, pauses affectors and starts the end-of-week event;
 * WeekEndEventFinished resumes the cycle and the affectors.
 */
using System;
using System.Collections.Generic;
using Superstition.Processors;
using Superstition.Processors.Interfaces;
using Superstition.Scripts.UI;
using UnityEngine;

namespace Superstition.Core
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;

        private readonly IDictionary<Type, IProcessor> _processorsContainer = new Dictionary<Type, IProcessor>();

        protected void Awake()
        {
            Instance = this;
            // Done in Awake so that other components can fetch processors from their own Start.
            RegisterProcessors();
        }

        private void RegisterProcessors()
        {
            _processorsContainer.Add(typeof(AreaProcessor), new AreaProcessor());
            _processorsContainer.Add(typeof(AffectorProcessor), new AffectorProcessor());
            _processorsContainer.Add(typeof(StatsProcessor), new StatsProcessor());

            var cycleProcessor = new CycleProcessor();
            cycleProcessor.DayFinished += OnDayFinished;
            cycleProcessor.WeekFinished += OnWeekFinished;
            _processorsContainer.Add(typeof (CycleProcessor), cycleProcessor);
        }

        private void OnDayFinished()
        {
            var statsProc = GetProcessor<StatsProcessor>();
            statsProc.ProcessDayStats();

            var cycleProc = GetProcessor<CycleProcessor>();
            TopUIManager.Instance.UpdateDay(cycleProc.TotalDays);
        }

        private void OnWeekFinished()
        {
            var statsProc = GetProcessor<StatsProcessor>();
            statsProc.ProcessWeekStats();

            AffectorManager.Instance.PauseAffectors();
            EndOfWeekManager.Instance.StartEvent();
        }

        protected void Start()
        {
            foreach (var proc in _processorsContainer.Values)
            {
                proc.Setup();
            }
            AgentSubManager.Instance.Setup();
            EffectsSubManager.Instance.Setup();

            var cycleproc = GetProcessor<CycleProcessor>();
            TopUIManager.Instance.UpdateDay(cycleproc.TotalDays);
        }

        protected void FixedUpdate()
        {
            // Runs every processor on each physics step; Dictionary iteration order is
            // unspecified, so no order between processors is promised.
            foreach (var proc in _processorsContainer.Values)
            {
                proc.Process();
            }
        }

        public T GetProcessor<T>() where T : IProcessor
        {
            // Exact-type lookup: asking for an unregistered type or a base type throws
            // KeyNotFoundException from the dictionary indexer.
            return (T) _processorsContainer[typeof(T)];
        }

        public void WeekEndEventFinished()
        {
            var cycleProcessor = GetProcessor<CycleProcessor>();
            cycleProcessor.ResumeAfterWeek();

            AffectorManager.Instance.ResumeAffectors();
        }
    }
}
