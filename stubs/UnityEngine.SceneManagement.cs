// A plain stand-in for the Unity engine (not the engine): the UnityEngine.SceneManagement part that
// ApplicationController uses. Scenes are builders registered with Host.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Completes at the start of the next frame: the root objects not kept by DontDestroyOnLoad
        /// are destroyed, then the scene's builder runs (Awake/OnEnable once it has built all).
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!Engine.s_Scenes.ContainsKey(sceneName)) {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings (Host.RegisterScene).");
                return;
            }
            Engine.s_PendingScene = sceneName;
        }
    }
}
