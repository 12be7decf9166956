// Stand-in for the Unity engine: UnityEngine.UI, UnityEngine.SceneManagement and UnityEngine.Audio.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, the named scene replaces every object that was not kept.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.Audio
{
    // Sound.cs names this namespace; nothing in it is called.
    internal class AudioMixer
    {
    }
}
