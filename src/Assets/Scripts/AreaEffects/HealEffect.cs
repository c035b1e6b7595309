/*
 * Heal area effect that removes itself EffectTime seconds after Start.
 */
using Superstition.Scripts.GameAffectors;
using UnityEngine;

namespace Superstition.AreaEffects
{
    public class HealEffect : AbstractEffect
    {
        protected void Start()
        {
            // Found by name, so renaming DestroyThis stops the timer; the destruction raises
            // EffectDestroyedEvent.
            Invoke("DestroyThis", EffectTime);
        }

        protected void DestroyThis()
        {
            Destroy(gameObject);
        }
    }
}
