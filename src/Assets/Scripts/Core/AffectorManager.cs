/*
 * Spawns random game affectors on a timer, which can be paused around the end-of-week event. Each
 * Update adds the frame time; once the total passes _timeToGenerate, a random prefab is
 * instantiated and the timer restarts from zero. A fire affector is placed on a random house that
 * is not already burning and handed to the AffectorProcessor; if every house is burning, it is
 * destroyed instead.
 */
using System;
using Superstition.AreaEffects;
using Superstition.GameResources;
using Superstition.Scripts.GameAffectors;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Superstition.Core
{
    public class AffectorManager : MonoBehaviour
    {
        public static AffectorManager Instance;

        [SerializeField] private AbstractGameAffector[] _affectorPrefabs;
        [SerializeField] private float _timeToGenerate;
        private float _timer;

        private bool _isPaused;

        protected void Awake()
        {
            Instance = this;
        }

        public void Update()
        {
            if(_isPaused) return;
            
            _timer += Time.deltaTime;
            // The test is strictly greater, and any overshoot is discarded: with _timeToGenerate
            // at 5, a total of 5.02 spawns one affector and the count restarts at 0.
            if (_timer > _timeToGenerate)
            {
                GenerateAffector();
                ResetTimer();
            }
        }

        private void ResetTimer()
        {
            _timer = 0f;
        }

        private void GenerateAffector()
        {
            var affIndex = Random.Range(0, _affectorPrefabs.Length);
            var affectorPrefab = _affectorPrefabs[affIndex];
            var affector = Instantiate(affectorPrefab);

            switch (affector.AffectorType)
            {
                case AffectorType.Fire:
                    var houses = Buildings.BuildingManager.Instance.GetInstances<Buildings.HouseBuilding>();
                    var aliveHouses = houses.FindAll(building => !building.IsOnFire);
                    if (aliveHouses.Count > 0)
                    {
                        var houseIndex = Random.Range(0, aliveHouses.Count);
                        var house = aliveHouses[houseIndex];
                        affector.PlaceAffector(house.transform.position);
                        GameManager.Instance.GetProcessor<Processors.AffectorProcessor>().AddAffector(affector);
                    }
                    else
                    {
                        Destroy(affector.gameObject);
                    }
                    break;
                // Other affector types stay in the scene where they were instantiated and are not
                // passed to the processor.
                default:
                    break;
            }
        }

        public void PauseAffectors()
        {
            _isPaused = true;
        }

        public void ResumeAffectors()
        {
            _isPaused = false;
        }
    }
}
