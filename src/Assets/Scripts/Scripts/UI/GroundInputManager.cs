/*
 * Handles clicks on the ground. When a top-bar icon is selected, Rain and Heal place their effect
 * at the clicked world point, clear the icon selection and deduct that power's mana cost through
 * ManaManager.
 */
using Superstition.Core;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Superstition.Scripts.UI
{
    public class GroundInputManager : MonoBehaviour
    {
        public void OnGroundClick(BaseEventData eventData)
        {
            var isIconClicked = TopUIManager.Instance.IsIconSelected;

            if (!isIconClicked)
            {
                return;
            }

            var iconType = TopUIManager.Instance.SelectedIcon;
            // The cast assumes a pointer event; any other BaseEventData would throw
            // InvalidCastException here.
            var pointer = (PointerEventData) eventData;
            
            switch (iconType)
            {
                case UIIconType.Food:
                    break;
                case UIIconType.Lightning:
                    break;
                case UIIconType.Rain:
                    EffectsSubManager.Instance.CreateRainEffect(pointer.pointerCurrentRaycast.worldPosition);
                    // DeselectAllButtons turns every toggle back on, which TopUIManager treats as
                    // no icon chosen.
                    TopUIManager.Instance.DeselectAllButtons();
                    ManaManager.Instance.ReduceMana(TopUIManager.Instance.RainCost);
                    break;
                case UIIconType.Heal:
                    EffectsSubManager.Instance.CreateHealEffect(pointer.pointerCurrentRaycast.worldPosition);
                    TopUIManager.Instance.DeselectAllButtons();
                    ManaManager.Instance.ReduceMana(TopUIManager.Instance.HealCost);
                    break;
                case UIIconType.Beer:
                    break;
            }
        }
    }
}
