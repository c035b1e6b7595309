/*
 * Creates rain and heal effects from serialized prefabs at a world position and registers each one
 * with the AreaProcessor.
 */
using Superstition.AreaEffects;
using Superstition.Processors;
using UnityEngine;

namespace Superstition.Core
{
    public class EffectsSubManager : MonoBehaviour
    {
        public static EffectsSubManager Instance;
        
        [SerializeField] private GameObject _rainEffect;
        [SerializeField] private GameObject _healEffect;

        protected void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Empty, though GameManager.Start still calls it along with the other sub-managers.
        /// </summary>
        public void Setup()
        {
            
        }

        public void CreateRainEffect(Vector3 worldPos)
        {
            // The prefab must carry a RainEffect component, or GetComponent returns null before
            // the effect is placed.
            var eff = Instantiate(_rainEffect).GetComponent<RainEffect>();
            eff.PlaceEffect(worldPos);

            var areaProc = GameManager.Instance.GetProcessor<AreaProcessor>();
            areaProc.AddEffect(eff);
        }

        public void CreateHealEffect(Vector3 worldPos)
        {
            var eff = Instantiate(_healEffect).GetComponent<HealEffect>();
            eff.PlaceEffect(worldPos);
            
            var areaProc = GameManager.Instance.GetProcessor<AreaProcessor>();
            areaProc.AddEffect(eff);
        }
    }
}
