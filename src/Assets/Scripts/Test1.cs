/*
 * Creates a rain effect through EffectsSubManager wherever this object receives a pointer click,
 * using the raycast's world hit position.
 */
using Superstition.AreaEffects;
using Superstition.Core;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Superstition.Scripts
{
    public class Test1 : MonoBehaviour
    {
        [SerializeField]
        private RainEffect _rainEffect;
        

        public void OnClick(BaseEventData baseEventData)
        {
            // The cast assumes a pointer event and throws for any other event data.
            var pointer = (PointerEventData) baseEventData;
            
            EffectsSubManager.Instance.CreateRainEffect(pointer.pointerCurrentRaycast.worldPosition);
        }
    }
}
