using UnityEngine;

namespace MUI
{
    public abstract class MBaseController : MonoBehaviour
    {
        /// <summary>
        /// Show the default panel at Show method of current panel.
        /// </summary>
        public bool showDefaultPanel;

        public abstract MBaseView CurrentView { get; set; }

        /// <summary>
        /// Show the default panel
        /// </summary>
        public abstract MBaseView ShowDefaultPanel();

        public abstract MBaseView HideCurrentPanel();
    }
}
