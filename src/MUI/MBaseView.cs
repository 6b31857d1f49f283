using UnityEngine;

namespace MUI
{
    public abstract class MBaseView : MonoBehaviour
    {
        /// <summary>
        /// Is panel in transition?
        /// </summary>
        [HideInInspector]
        public bool isInTransition;

        /// <summary>
        /// Will be called when the panel shows
        /// </summary>
        public abstract void Show();

        /// <summary>
        /// Will be called when finsh transition
        /// </summary>
        public abstract void OnShowed();

        /// <summary>
        /// Will be called when the panel hides
        /// </summary>
        public abstract void Hide();

        /// <summary>
        /// Will be called when panel hides
        /// </summary>
        public abstract void OnHided();

        public abstract void HideImmediately();
    }
}
