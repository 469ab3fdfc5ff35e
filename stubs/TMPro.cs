// Stand-in for the TextMeshPro package (TMPro): the UI text that src/ types and fades.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = string.Empty;
        public Color color = new Color(1, 1, 1, 1);
    }
}
