/*
 * Generic singleton registry that groups MonoBehaviour instances by type and answers lookups for
 * all instances of a type or for the closest one that passes a filter. A derived manager passes
 * itself as V, so Instance is typed as that manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Superstition.Core
{
    public class BaseTypeManager<T, V>: MonoBehaviour where T : MonoBehaviour where V:class
    {
        public static V Instance;

        /// <summary>
        /// Keyed by the compile-time type argument, not the runtime type, so a lookup must use the
        /// same type the instance was registered under.
        /// </summary>
        private Dictionary<Type, List<T>> _registeredMap = new Dictionary<Type, List<T>>();

        protected void Awake()
        {
            Instance = this as V;
        }

        public void RegisterTypeInstance<TV>(TV instance) where TV : T
        {
            List<T> list = null;
            if (!_registeredMap.TryGetValue(typeof (TV), out list))
            {
                list = new List<T>();
                _registeredMap[typeof (TV)] = list;
            }
            // There is no duplicate check, so registering an instance twice stores it twice.
            list.Add(instance);
        }

        public TV GetClosestFilteredInstance<TV>(Transform from, Predicate<T> filter) where TV : T
        {
            List<T> list = null;
            if (!_registeredMap.TryGetValue(typeof (TV), out list))
            {
                return null;
            }

            List<T> objList = list;
            if (filter != null)
            {
                objList = list.FindAll(filter);
            }

            float minDistance = float.MaxValue;
            T resulting = null;
            foreach (var obj in objList)
            {
                // Squared distances avoid a square root and keep the same order; on a tie, the
                // first listed instance wins.
                var newDist = (obj.transform.position - from.position).sqrMagnitude;
                if (newDist < minDistance)
                {
                    minDistance = newDist;
                    resulting = obj;
                }
            }

            if (resulting == null)
            {
                return null;
            }

            return resulting.GetComponent<TV>();
        }

        public List<TV> GetInstances<TV>() where TV : T
        {
            List<T> list = null;
            if (!_registeredMap.TryGetValue(typeof(TV), out list))
            {
                // Returns null, not an empty list, when nothing of that type was registered.
                return null;
            }

            var typeList = new List<TV>(list.Count);
            foreach (var obj in list)
            {
                typeList.Add(obj as TV);
            }
            return typeList;
        }
    }
}
