/*
 * Runs the end-of-week gathering. StartEvent snapshots every PlainPerson in the scene, and each
 * PersonReached call removes one. When half have arrived, a coroutine waits, shows the current
 * mana in the top UI and tells GameManager the event is over, so the day cycle and the affectors
 * resume.
 */
using System.Collections;
using System.Collections.Generic;
using Superstition.Population;
using Superstition.Scripts.UI;
using UnityEngine;

namespace Superstition.Core
{
    public class EndOfWeekManager : MonoBehaviour
    {
        public static EndOfWeekManager Instance;

        [SerializeField] private float _lightTime;

        private int _amountToStart;
        private List<PlainPerson> _people = new List<PlainPerson>();

        public void Awake()
        {
            Instance = this;
        }

        public void StartEvent()
        {
            Debug.Log("WEEK EVENT STARTED");
            var people = FindObjectsOfType<PlainPerson>();
            _people.Clear();
            _people.AddRange(people);
            // Half the head count, truncated: 7 people give 3, so the light starts after the
            // fourth arrival.
            _amountToStart = (int) (_people.Count*0.5f);
        }

        public void EndEvent()
        {
            Debug.Log("WEEK EVENT FINISHED");
            GameManager.Instance.WeekEndEventFinished();
        }

        public void PersonGoing(PlainPerson plainPerson)
        {
             
        }

        public void PersonReached(PlainPerson plainPerson)
        {
            _people.Remove(plainPerson);

            // The test is equality, so it fires when the count first drops to the threshold; a
            // person not in the list leaves the count unchanged, because Remove finds nothing.
            if (_people.Count == _amountToStart)
            {
                StartCoroutine(ShowLight());
            }
        }

        private IEnumerator ShowLight()
        {
            yield return new WaitForSeconds(_lightTime);

            yield return UpdateMana();
        }

        private IEnumerator UpdateMana()
        {
            yield return new WaitForSeconds(1f);
            TopUIManager.Instance.DisplayMana(ManaManager.Instance.CurrentMana);

            EndEvent();
        }
    }
}
