using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MUI
{
    /// <summary>
    /// Base controller for panels
    /// Panels switch logic should be here
    /// </summary>
    /// <typeparam name="T">Enum of panel types </typeparam>
    public abstract class MController<T> : MBaseController
    {
        /// <summary>
        /// The default panel type
        /// </summary>
        public T defaultPanel;

        /// <summary>
        /// List of u'r views
        /// The views will be added automatically
        /// </summary>
        public MBaseView[] ViewReferences;
        
        private MBaseView _currentView;
        public List<MView<T>> panels = new List<MView<T>>();

        public override MBaseView CurrentView
        {
            get { return _currentView; }
            set { _currentView = value; }
        }

        /// <summary>
        /// Set the panels
        /// </summary>
        public virtual void Awake()
        {
            foreach (var view in ViewReferences)
            {
                panels.Add(view as MView<T>);
                view.HideImmediately();
            }

            _currentView = null;
        }


        /// <summary>
        /// Switch the panels
        /// </summary>
        /// <param name="panelToOpen">Panel type</param>
        public virtual void SwitchPanel(T panelToOpen)
        {
            var newView = GetPanel(panelToOpen);

            if (_currentView == newView)
                return;

            StopCoroutine("SwitchPanelOverTime");
            StartCoroutine("SwitchPanelOverTime", newView);
        }

        private IEnumerator SwitchPanelOverTime(MBaseView newView)
        {
            if (_currentView != null)
            {
                _currentView.Hide();
                while (_currentView.isInTransition)
                {
                    yield return null;
                }
                _currentView = null;
            }

            //panel going to show
            _currentView = newView;
            _currentView.Show();

            while (_currentView.isInTransition)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Get the panel by type
        /// </summary>
        /// <param name="panelType">Type</param>
        /// <returns></returns>
        private MView<T> GetPanel(T panelType)
        {
            return panels.SingleOrDefault(view => EqualityComparer<T>.Default.Equals(view.Type, panelType));
        }

        /// <summary>
        /// Close the current panel (mainly use for subControllers)
        /// </summary>
        public override MBaseView HideCurrentPanel()
        {
            if (_currentView != null)
            {
                _currentView.Hide();
                return _currentView;
            }

            return null;
        }

        /// <summary>
        /// Show the default panel (mainly use for subControllers)
        /// </summary>
        public override MBaseView ShowDefaultPanel()
        {
            SwitchPanel(defaultPanel);
            return GetPanel(defaultPanel);
        }
    }
}
