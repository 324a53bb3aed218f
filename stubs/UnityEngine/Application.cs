// Stand-in for Unity's Application: scenes from the scene table, paths into the player's folders.
using System.IO;
using StandIn;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The app's own data: the scene table and StreamingAssets.</summary>
        internal static string dataPath
        {
            get { return Path.Combine(Engine.appFolder, "Data"); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        /// <summary>The run's data folder: PlayerPrefs and downloads.</summary>
        public static string persistentDataPath
        {
            get { return Engine.dataFolder; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static void LoadLevel(string name)
        {
            Engine.QueueScene(name, null);
        }

        public static void LoadLevel(int index)
        {
            Engine.QueueScene(Engine.table.SceneName(index), null);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.QueueScene(name, operation);
            return operation;
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quitRequested = true;
        }

        /// <summary>Withdraws a quit request, as a script's OnApplicationQuit may.</summary>
        public static void CancelQuit()
        {
            Engine.quitRequested = false;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1136; }
        }

        public static int height
        {
            get { return 640; }
        }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height }; }
        }

        /// <summary>The stand-in's screen keeps its size.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }

        /// <summary>Seconds without input before the screen dims (SleepTimeout.NeverSleep: never); kept only.</summary>
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return "standin-device-0001"; }
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }
}
