// Stand-in for TextMesh Pro (TMPro): the text components the game sets, keeping their text and colour and drawing nothing.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        [SerializeField] string m_text = string.Empty;
        public virtual string text { get => m_text; set => m_text = value ?? string.Empty; }
        public void SetText(string sourceText) { text = sourceText; }
    }

    public class TextMeshPro : TMP_Text { }
}
