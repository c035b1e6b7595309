/*
 * Runs the day and week clock from frame time. Process adds Time.deltaTime to a timer, and each
 * time the timer exceeds DAY_CYCLE seconds a day passes, raising DayFinished and broadcasting a
 * DayPassed message to all receivers. Every WEEK_DAYS-th day starts a week event instead, which
 * stops the clock until ResumeAfterWeek is called. StatsProcessor reads WeekEvent to pause as
 * well.
 */
using System;
using Superstition.AI;
using Superstition.Core;
using Superstition.Processors.Interfaces;
using Superstition.Scripts.UI;
using UnityEngine;

namespace Superstition.Processors
{
    public class CycleProcessor : IProcessor
    {

        public event Action DayFinished;
        public event Action WeekFinished;

        public const int WEEK_DAYS = 3;
        public const float DAY_CYCLE = 10f;

        public int TotalDays { get; private set; }
        public int TotalWeeks { get; private set; }
        public bool WeekEvent=> _weekEvent;

        private float _dayTimer;
        /// <summary>
        /// Starts at 2, so the first day to pass reaches WEEK_DAYS (3) and opens a week event after
        /// about 10 seconds. After ResumeAfterWeek or Reset, days 1 and 2 are plain days and day 3
        /// ends the week.
        /// </summary>
        private int _dayCounter = 2;
        private bool _weekEvent;

        public bool ShouldProcess()
        {
            return !_weekEvent;
        }

        public void Setup()
        {
            
        }

        public void ResumeAfterWeek()
        {
            _weekEvent = false;
            _dayTimer = 0f;
            // WeekPassed leaves the counter at WEEK_DAYS, so zeroing it here is what makes the
            // next week last three days.
            _dayCounter = 0;
            
            MessageDispatcher.Instance.BroadcastMessage(new Message()
            {
                MessageType = (byte)GameMessagesType.WeekEventEnded,
                ReceiverId = -1,
                SenderId = -1,
            });
        }
        public void Process()
        {
            if (WeekEvent)
            {
                return;
            }

            _dayTimer += Time.deltaTime;

            // The comparison is strict, and any overshoot past DAY_CYCLE is dropped when the timer
            // is zeroed rather than carried into the next day.
            if (_dayTimer > DAY_CYCLE)
            {
                DayPassed();
                _dayTimer = 0f;
            }
        }

        private void DayPassed()
        {
            _dayCounter++;
            TotalDays++;
            
            // On the week-ending day only the week path runs, so neither DayFinished nor the
            // DayPassed message is sent for it.
            if (_dayCounter == WEEK_DAYS)
            {
                WeekPassed();
            }
            else
            {

                DayFinished?.Invoke();
                
                MessageDispatcher.Instance.BroadcastMessage(new Message()
                {
                    ExtraInfo = null,
                    MessageType = (byte)GameMessagesType.DayPassed,
                    ReceiverId = -1,
                    SenderId = -1,
                });
            }
        }
        
        private void WeekPassed()
        {
            _weekEvent = true;
            TotalWeeks++;

            WeekFinished?.Invoke();
            
            TopUIManager.Instance.DisplayMana(ManaManager.Instance.CurrentMana);
            
            MessageDispatcher.Instance.BroadcastMessage(new Message()
            {
                ExtraInfo = null,
                MessageType = (byte)GameMessagesType.WeekPassed,
                ReceiverId = -1,
                SenderId = -1,
            });
        }
        public void Reset()
        {
            _weekEvent = false;
            _dayCounter = 0;
            _dayTimer = 0f;
            TotalDays = 0;
            TotalWeeks = 0;
        }
    }
}
