/*
 * Shows and hides a panel by fading its CanvasGroup and running its MTransition children, and
 * reports progress through isInTransition so a controller can wait on it. Show activates the
 * object and runs ShowOverTime: fade in, become interactable, play each extra transition in list
 * order, then optionally open the sub controller's default panel. Hide runs the reverse path:
 * close the sub controller's panel first, play the extra transitions, fade out, then OnHided
 * deactivates the object. HideImmediately skips all animation and cancels any running show or
 * hide.
 */
using System.Collections;
using System.Collections.Generic;
using MUI;
using UnityEngine;

namespace MUI
{
    [RequireComponent(typeof(CanvasGroup))]
    public abstract class MView<T> : MBaseView
    {
        /// <summary>
        /// Panel type
        /// </summary>
        public abstract T Type { get; }

        /// <summary>
        /// Optional - Sub controller
        /// Will open the default panel on show if it's selected
        /// </summary>
        public MBaseController subController;

        public float fadeinTime = .15f;
        public float fadeOutTime = .05f;
        public List<MTransition> additionalTransitions = new List<MTransition>();

        private CanvasGroup _canvasGroup;

        public virtual void Awake()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// Will animate the panel on show
        /// </summary>
        public override void Show()
        {
            gameObject.SetActive(true);
            isInTransition = true;
            StartCoroutine("ShowOverTime");
        }

        /// <summary>
        /// Show with fade and transition animateds over in time
        /// </summary>
        public IEnumerator ShowOverTime()
        {
            yield return StartCoroutine("ShowAnimation");
            OnShowed();
            // isInTransition is cleared before the sub panel opens, so a controller waiting on
            // this view resumes while the sub panel may still be animating.
            isInTransition = false;
            if (subController != null && subController.showDefaultPanel)
            {
                MBaseView subPanel = subController.ShowDefaultPanel();
                while (subPanel.isInTransition)
                {
                    yield return null;
                }
            }
        }

        private IEnumerator ShowAnimation()
        {
            var startTime = Time.realtimeSinceStartup;
            var startAlpha = _canvasGroup.alpha;
            const float targetAlpha = 1f;
            while (Time.realtimeSinceStartup < startTime + fadeinTime)
            {
                // Linear fade on unscaled time: with fadeinTime 0.15 and a start alpha of 0.4,
                // alpha is 0.7 after 0.075 s. A fadeinTime of 0 skips the loop, and alpha jumps
                // straight to 1.
                _canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, (Time.realtimeSinceStartup - startTime) / fadeinTime);
                yield return null;
            }

            _canvasGroup.alpha = targetAlpha;

            _canvasGroup.interactable = true;

            foreach (var animatedObject in additionalTransitions)
            {
                animatedObject.Show();
                // Each transition must finish, through MTransition.OnTransitionDone, before the
                // next one starts, so one that never signals holds the show here.
                while (animatedObject.isInTransition)
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Called when the show is over
        /// </summary>
        public override void OnShowed()
        {
        }

        /// <summary>
        /// Animate the panel on hide
        /// </summary>
        public override void Hide()
        {
            isInTransition = true;
            StartCoroutine("HideOverTime");
        }

        public IEnumerator HideOverTime()
        {
            if (subController != null)
            {
                var subView = subController.HideCurrentPanel();
                if (subView != null)
                {
                    while (subView.isInTransition)
                    {
                        yield return null;
                    }

                    // Clearing CurrentView makes the sub controller treat the next
                    // ShowDefaultPanel as a real switch rather than a repeat of the same panel.
                    subController.CurrentView = null;
                }
            }

            yield return StartCoroutine("HideAnimation");
            OnHided();
        }

        private IEnumerator HideAnimation()
        {
            _canvasGroup.interactable = false;
            foreach (var animatedObject in additionalTransitions)
            {
                animatedObject.Hide();
                while (animatedObject.isInTransition)
                {
                    yield return null;
                }
            }

            var startTime = Time.realtimeSinceStartup;
            var startAlpha = _canvasGroup.alpha;
            const float targetAlpha = 0f;
            while (Time.realtimeSinceStartup < startTime + fadeOutTime)
            {
                _canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, (Time.realtimeSinceStartup - startTime) / fadeOutTime);
                yield return null;
            }

            _canvasGroup.alpha = targetAlpha;

            _canvasGroup.interactable = false;
        }

        /// <summary>
        /// Called when hide is over
        /// </summary>
        public override void OnHided()
        {
            gameObject.SetActive(false);
            isInTransition = false;
        }

        public override void HideImmediately()
        {
            // A controller's Awake calls this on its views, possibly before this view's own Awake
            // has set the field, so the CanvasGroup is fetched here too.
            if (_canvasGroup == null)
            {
                _canvasGroup = GetComponent<CanvasGroup>();
            }

            _canvasGroup.alpha = 0f;
            _canvasGroup.interactable = false;
            isInTransition = false;
            // Stopping coroutines cancels an unfinished ShowOverTime or HideOverTime, so it cannot
            // keep fading the panel after this reset.
            StopAllCoroutines();
            gameObject.SetActive(false);
        }
    }
}
