/*
 * Holds static path and resource-name strings for the build config, the runtime config XML and the
 * Android manifest.
 */
namespace SparrowConfig
{
    public class SCPaths
    {
		public static string BUILD_CONFIG_PATH = "/../SparrowBuildConfig";
        public static string BUILD_CONFIG_FILE = "/SparrowBuildConfig.xml";
		
		
		public static string CONFIG_RESOURCE_NAME  = "Sparrow/config";
        public static string CONFIG_FILE  = "/Resources/Sparrow/config.xml";
        /// <summary>
        /// Static fields initialize in textual order, so CONFIG_FILE must stay above this line or
        /// the result becomes just "Assets".
        /// </summary>
        public static string CONFIG_ASSET_PATH = "Assets" + CONFIG_FILE;
		public static string MANIFEST_TARGET_PATH = "/Plugins/Android/AndroidManifest.xml";
    }
}
