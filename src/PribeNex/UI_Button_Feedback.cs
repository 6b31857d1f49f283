/*
 * Hooks into the Button on the same object at Start. On each click it plays haptic feedback when
 * the device supports it, and a sound when clickSfxEnabled is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PribeNex
{
    public class UI_Button_Feedback : MonoBehaviour
    {

        public bool hapticImpact = true;
        public ImpactFeedback hapticImpactType;
        public bool hapticSelection;

        public bool clickSfxEnabled = false;
        public Sfx_Single onClickSfx;

        // Use this for initialization
        void Start()
        {
            Button btn = GetComponent<Button>();

            if (btn == null)
            {
                Debug.LogError("UI_Button_Feedback - there is no Button");
                // Without a Button the component only logs and gives no feedback.
                return;
            }

            btn.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            // The support check covers both haptic kinds, which are independent, so one click can
            // fire both; the sound below plays regardless of haptic support.
            if (HapticManager.IsSupported())
            {
                if (hapticImpact)
                {
                    HapticManager.Impact(hapticImpactType);
                }

                if (hapticSelection)
                {
                    HapticManager.Selection();
                }
            }

            if (clickSfxEnabled)
            {
                SoundManager.Instance.PlaySingleSfx(onClickSfx);
            }
        }
    }
}
