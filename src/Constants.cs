using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Folder paths: profiles are saved under the persistent data folder, shipped data under
    /// StreamingAssets next to the scripts.
    /// </summary>
    public static class Constants
    {
        public static string SavePath
        {
            get { return Application.persistentDataPath + "/Saves"; }
        }

        public static string GetStreamingAssetsPath()
        {
            return Application.dataPath + "/StreamingAssets";
        }
    }
}
