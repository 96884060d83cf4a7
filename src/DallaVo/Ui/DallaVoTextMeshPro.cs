using TMPro;
using UnityEngine;

namespace DallaVo.Ui
{
    /// <summary>
    /// A text whose font material can be overridden and put back.
    /// </summary>
    public class DallaVoTextMeshPro : TextMeshProUGUI
    {
        private Material originalMaterial;
        private bool overridden;

        /// <summary>
        /// The font material before any override.
        /// </summary>
        public Material OriginalMaterial
        {
            get { return overridden ? originalMaterial : fontSharedMaterial; }
        }

        /// <summary>
        /// Null puts the original material back.
        /// </summary>
        public void SetOverrideMaterial(Material material)
        {
            if (!overridden)
            {
                originalMaterial = fontSharedMaterial;
                overridden = true;
            }

            fontSharedMaterial = material ?? originalMaterial;
        }
    }
}
