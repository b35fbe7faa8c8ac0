// Stand-in for the engine (UnityEngine): only the members that the game calls, doing their work on
// this machine instead of on a device.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.IO;

    public enum RuntimePlatform
    {
        Android,
        LinuxPlayer,
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// The app's package name, set by the host.
        /// </summary>
        public static string identifier = string.Empty;
    }

    /// <summary>
    /// Reads the file that the url names when made, so it is done at once.
    /// </summary>
    public class WWW
    {
        public string text;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            text = File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class MonoBehaviour
    {
        /// <summary>
        /// Runs the coroutine to its end: every WWW here is done when made.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }
}
