/*
 * On start, sets the loading label to the first configured translation whose lowercased language
 * equals Locale.Language; with no match, or either field unassigned, the label keeps its existing
 * text.
 */
using System;
using DallaVo;
using TMPro;
using UnityEngine;

namespace Template
{
    public class LogoSplash : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI loadingText = null;

        [SerializeField]
        private Translation[] loadingTextLocalisation = null;

        [Serializable]
        private class Translation
        {
            public string language;
            public string text;
        } 
        
        protected virtual void Start()
        {
            if (loadingText != null && loadingTextLocalisation != null)
            {
                // Only item.language is lowercased, and Array.Find returns the earliest match in
                // inspector order, or null.
                var suitableTranslation = Array.Find(loadingTextLocalisation, item => item.language.ToLower().Equals(Locale.Language));

                if (suitableTranslation != null)
                {
                    loadingText.text = suitableTranslation.text;
                }
            }
        }
    }
}
