// Stand-in for Unity's UI package (UnityEngine.UI): the Image that src/ fades.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
