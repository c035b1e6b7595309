/*
 * Serializable food and wood stock for a building, set in the inspector and changed through the
 * Add and Reduce calls.
 */
using System;
using UnityEngine;

namespace Superstition.Buildings
{
    [Serializable]
    public class BuildingStatData
    {
        [SerializeField] private float _food;
        [SerializeField] private float _wood;

        public float Food
        {
            get { return _food; }
        }

        public float Wood
        {
            get { return _wood; }
        }

        public void AddFood(float amount)
        {
            _food += amount;
        }

        /// <summary>
        /// Returns what is left, not what was taken, and clamps at zero; an already-empty stock
        /// returns 0 unchanged. Example: with food at 1.5, reducing by 2 gives -0.5, which is
        /// clamped to 0, so the call returns 0.
        /// </summary>
        public float ReduceFood(float amount)
        {
            if(Mathf.Approximately(_food, 0f)) return 0f;
            
            _food -= amount;
            if (_food < 0f)
            {
                _food = 0f;
            }
            return _food;
        }

        public void AddWood(float amount)
        {
            _wood += amount;
        }

        public float ReduceWood(float amount)
        {
            if (Mathf.Approximately(_wood, 0f)) return 0f;

            _wood -= amount;
            if (_wood < 0f)
            {
                _wood = 0f;
            }
            return _wood;
        }
    }
}
