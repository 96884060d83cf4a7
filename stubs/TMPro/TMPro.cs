// Stand-in for TextMeshPro's UI text: the text, and the shared material of its font. Nothing is laid out or drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [field: SerializeField] public string text { get; set; }
        [field: SerializeField] public Material fontSharedMaterial { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
