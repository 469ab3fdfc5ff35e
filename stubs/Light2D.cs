// Stand-in for the Universal Render Pipeline's 2D light (UnityEngine.Experimental.Rendering.Universal):
// it holds its intensity and lights nothing.
namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity = 1;
    }
}
