using UnityEngine;

namespace MUI
{
    public class MTransition : MonoBehaviour
    {
        /// <summary>
        /// Is animation in transition?
        /// </summary>
        [HideInInspector]
        public bool isInTransition;

        private Animator _animator;

        public virtual void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        /// <summary>
        /// Will animate the animation
        /// </summary>
        public virtual void Show()
        {
            isInTransition = true;
            _animator.Play("Show", 0, 0f);
        }

        /// <summary>
        /// Will animate the animation
        /// </summary>
        public virtual void Hide()
        {
            isInTransition = true;
            _animator.Play("Hide", 0, 0f);
        }

        /// <summary>
        /// Called on animation end
        /// </summary>
        public void OnTransitionDone()
        {
            isInTransition = false;
        }
    }
}
