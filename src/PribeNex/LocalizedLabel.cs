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

            LabelLocalizedData d = data.SingleOrDefault(k => k.language == Language.CurrentLanguage());

            if (d != null)
            {
                _label.font = d.font;
                _label.fontSize = d.fontSize;
                _label.resizeTextMinSize = d.min;
                _label.resizeTextMaxSize = d.max;
                _label.lineSpacing = d.lineSpacing;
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
