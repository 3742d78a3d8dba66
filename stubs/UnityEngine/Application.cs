// Stand-in for Unity's Application: the loaded level, level loading through the host (at the end of the frame),
// the data folders the host sets, Quit (sends OnApplicationQuit) and OpenURL (printed and kept, never opened).
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static string dataPath { get; internal set; }
        public static string persistentDataPath { get; internal set; }

        public static void LoadLevel(string name) { Host.RequestLevel(name); }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            if (Host.QuitRequested) return;
            Host.QuitRequested = true;
            foreach (GameObject go in new System.Collections.Generic.List<GameObject>(Host.Roots()))
                foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
                    Host.Send(b, "OnApplicationQuit");
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL: " + url);
            Host.OpenedUrls.Add(url);
        }
    }
}
