/*
 * Names the element tags of the Sparrow config XML.
 */
namespace SparrowConfig
{
	public class SCXMLTags
	{
		public static string CONFIG		   = "CONFIG";
		/// <summary>
		/// SparrowConfigIO reads STORE, BUNDLE_VERSION and BUNDLE_VERSION_CODE as direct children
		/// of the root element.
		/// </summary>
		public static string STORE         = "STORE";
		public static string BUNDLE_ID     = "BUNDLE_ID";
		public static string BUNDLE_VERSION = "BUNDLE_VERSION";
		public static string BUNDLE_VERSION_CODE = "BUNDLE_VERSION_CODE";
		public static string USE_BILLING	= "USE_BILLING";
		public static string BUILD_NAME		= "BUILD_NAME";
		
	}
}
