/*
 * Shows a villager's status. Each condition icon is shown or hidden by enabling its Image, and
 * faith is drawn as the fill of a bar image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Superstition.Scripts.UI
{
    public class VillagerUI : MonoBehaviour
    {
        [SerializeField]
        private Image _sadImage;

        [SerializeField]
        private Image _sickImage;

        [SerializeField]
        private Image _hungryImage;

        [SerializeField]
        private Image _happyImage;

        [SerializeField]
        private Image _faithBar;

        public void SetSad(bool isSad)
        {
            SetImageState(_sadImage, isSad);
        }

        public void SetSick(bool isSick)
        {
            SetImageState(_sickImage, isSick);
        }
        
        public void SetHungry(bool isHungry)
        {
            SetImageState(_hungryImage, isHungry);
        }
        
        public void SetHappy(bool isHappy)
        {
            SetImageState(_happyImage, isHappy);
        }

        private void SetImageState(Image image, bool isOn)
        {
            image.enabled = isOn;
        }

        public void SetFaith(float faith)
        {
            // Image.fillAmount is clamped to 0..1, so 0.5 fills half the bar and any value above 1
            // shows a full bar.
            _faithBar.fillAmount = faith;
        }
    }
}
