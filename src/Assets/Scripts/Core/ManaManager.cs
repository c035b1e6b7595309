/*
 * Holds the player's mana, starting from an inspector value, and shows it in the top UI at Start
 * and after each reduction.
 */
using Superstition.Scripts.UI;
using UnityEngine;

namespace Superstition.Core
{
    public class ManaManager : MonoBehaviour
    {
        public static ManaManager Instance;

        [SerializeField] private int _currentMana;

        public int CurrentMana
        {
            get { return _currentMana; }
        }

        protected void Awake()
        {
            Instance = this;
        }

        public void Start()
        {
            TopUIManager.Instance.DisplayMana(CurrentMana);
        }

        public void AddMana(int mana)
        {
            _currentMana += mana;
        }

        /// <summary>
        /// Clamps at zero, so 3 mana reduced by 5 becomes 0; unlike AddMana, it also refreshes the
        /// display.
        /// </summary>
        public void ReduceMana(int mana)
        {
            _currentMana -= mana;
            if (_currentMana < 0)
            {
                _currentMana = 0;
            }
            TopUIManager.Instance.DisplayMana(CurrentMana);
        }
    }
}
