/*
 * Keeps a UI Text showing the localized string for its id. Whenever the language changes, it also
 * switches font and sizing to the per-language settings in data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PribeNex
{
    public class LocalizedLabel : MonoBehaviour
    {
        private Text _label;

        public string id;

        public List<LabelLocalizedData> data;

        private void Awake()
        {
            _label = GetComponent<Text>();
        }

        private void OnEnable()
        {
            // Subscribing on enable and refreshing at once means a label that was disabled during
            // a language change is brought up to date when shown again.
            Language.onLanguageChanged += Refresh;
            Refresh();
        }

        private void OnDisable()
        {
            Language.onLanguageChanged -= Refresh;
        }

        void Refresh()
        {
            if (!string.IsNullOrEmpty(id))
                _label.text = Language.Get(id);

            // With no entry for the current language, the font and sizes are left as they were,
            // not reset to defaults.
            LabelLocalizedData localizedData = data.SingleOrDefault(k => k.language == Language.CurrentLanguage());

            if (localizedData != null)
            {
                _label.font = localizedData.font;
                _label.fontSize = localizedData.fontSize;
                _label.resizeTextMinSize = localizedData.min;
                _label.resizeTextMaxSize = localizedData.max;
                _label.lineSpacing = localizedData.lineSpacing;
            }
        }

        private void OnDestroy()
        {
            Language.onLanguageChanged -= Refresh;
        }
    }

    [Serializable]
    public class LabelLocalizedData
    {
        public LanguageCode language;
        public Font font;
        public int fontSize;
        public int min;
        public int max;
        public float lineSpacing = 1f;
    }
}
