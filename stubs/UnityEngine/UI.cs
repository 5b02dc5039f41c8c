// Stand-in for Unity's engine (not Unity itself): UI and scene loading, only what the game calls.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    // Shown by its object's name; a click runs what the scene wired to it.
    public class Button : MonoBehaviour
    {
        /// <summary>
        /// Unity's onClick is a UnityEvent; here it is a plain Action.
        /// </summary>
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene registered under this build index replaces the current one at the frame's end.
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
