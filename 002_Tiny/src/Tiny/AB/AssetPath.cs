/*
 * Static path and file-name strings used for asset bundle loading, built once from Unity's data
 * and persistent-data folders when the class is first touched.
 */
using UnityEngine;
namespace Tiny.AB
{
    public class AssetPath
    {
        /// <summary>
        /// The jar:file URL with "!/assets" addresses files packed inside the Android APK archive,
        /// so it needs a jar-aware loader rather than plain file IO.
        /// </summary>
        public static readonly string StreamingAssetsPath = "jar:file://" + Application.dataPath + "!/assets";
        public static readonly string ServerConfig = "AssetServer";
        public static readonly string ABTempPath = Application.persistentDataPath + "/VersionTemp/";
        public static readonly string ABZipPath = StreamingAssetsPath + "/AssetBundleZip/";
        public static readonly string ABPath = Application.persistentDataPath + "/AssetBundleDes/";
        public static readonly string ManifestName = "AssetBundle";
        public static readonly string ManifestConfigName = "AssetBundle.manifest" ;
        public static readonly string ABHashCode = "ABHashCode.txt";
        public static readonly string VersionConfigName = "vconfig/vconfig.txt";


        public static readonly string TxtBundlePath = "config";
        /// <summary>
        /// Sits under ABPath, so it resolves inside the persistent data folder.
        /// </summary>
        public static readonly string TxtPath = ABPath + "Txtthead/" + TxtBundlePath + "/";
    }


}
