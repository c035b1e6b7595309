/*
 * Holds the top bar's state: the chosen power icon, the mana slider, the day text, and the rain
 * and heal costs set in the inspector. Toggle handlers record the chosen icon for
 * GroundInputManager, using an inverted sense in which a toggle turned off means its icon is
 * selected. Other code reaches the live instance through the static Instance set in Awake.
 */
using System.Collections.Generic;
using Superstition.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Superstition.Scripts.UI
{
    public class TopUIManager : MonoBehaviour
    {
        /// <summary>
        /// Awake assigns this without any check, so if more than one instance wakes, the last one
        /// wins.
        /// </summary>
        public static TopUIManager Instance;
        
        [SerializeField]
        private List<Toggle> _iconButtons;

        [SerializeField]
        private Slider _manaSlider;

        [SerializeField]
        private int _rainCost;
        
        [SerializeField]
        private int _healCost;

        [SerializeField]
        private Text _dayText;
        public int RainCost => _rainCost;
        public int HealCost => _healCost;

        public UIIconType SelectedIcon { get; private set; }
        public bool IsIconSelected { get; private set; }

        public void Awake()
        {
            Instance = this;
        }

        public void OnClickFood(bool isOn)
        {
            OnClick(isOn, UIIconType.Food);
        }

        public void OnClickLightning(bool isOn)
        {
            OnClick(isOn, UIIconType.Lightning);
        }

        public void OnClickRain(bool isOn)
        {
            OnClick(isOn, UIIconType.Rain);

            // A toggle that has just turned off is a selection attempt. If mana is below the rain
            // cost (for example, cost 5 with 3 mana), every toggle is turned back on.
            if (!isOn)
            {
                if (ManaManager.Instance.CurrentMana < _rainCost)
                {
                    DeselectAllButtons();
                }
            }
        }

        public void OnClickHeal(bool isOn)
        {
            OnClick(isOn, UIIconType.Heal);
            
            if (!isOn)
            {
                if (ManaManager.Instance.CurrentMana < _healCost)
                {
                    DeselectAllButtons();
                }
            }
        }

        public void OnClickBeer(bool isOn)
        {
            OnClick(isOn, UIIconType.Beer);
        }

        private void OnClick(bool isOn, UIIconType iconType)
        {
            // Since isOn false means selected, only a call with isOn true clears IsIconSelected,
            // and SelectedIcon keeps the last icon even then.
            IsIconSelected = !isOn;
            SelectedIcon = iconType;
        }

        public void DeselectAllButtons()
        {
            foreach (var toggle in _iconButtons)
            {
                toggle.isOn = true;
            }
        }

        public void DisplayMana(int mana)
        {
            _manaSlider.value = mana;
        }

        public void UpdateDay(int day)
        {
            _dayText.text = day.ToString();
        }
    }
}
