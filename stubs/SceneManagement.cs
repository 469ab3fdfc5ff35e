// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): a load takes effect at the end of
// the frame, through the scene loader that the host registers with StandIn.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => StandIn.loading = sceneName;
    }
}
