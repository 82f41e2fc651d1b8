/*
 * Maps target platforms to Android store values and to build names. Only the three Android targets
 * have a store entry, while WP8, IOS and W8 appear only in the build-name table.
 */
using System.Collections.Generic;
namespace SparrowConfig
{
	public enum enTargetPlatform
	{
		GOOGLE,
		AMAZON,
		NOKIAX,
		WP8,
		IOS,
		W8
	}
	public class SCTargets
	{
        /// <summary>
        /// SparrowConfigIO.Load walks this table to match children of the STORE tag by store name,
        /// so a store missing here can never be selected.
        /// </summary>
        public static Dictionary<enTargetPlatform,Sparrow.AndroidStore> _targetStores =
            new Dictionary<enTargetPlatform,Sparrow.AndroidStore>(){{enTargetPlatform.AMAZON,Sparrow.AndroidStore.Amazon},
															  {enTargetPlatform.GOOGLE, Sparrow.AndroidStore.GooglePlay},
															  {enTargetPlatform.NOKIAX, Sparrow.AndroidStore.NokiaStore}};
		
		public static Dictionary<enTargetPlatform,string> _buildNames =
            new Dictionary<enTargetPlatform,string>(){{enTargetPlatform.AMAZON,"AmazonDroid"},
															  {enTargetPlatform.GOOGLE,"GoogleDroid"},
															  {enTargetPlatform.NOKIAX,"NokiaXDroid"},
															  {enTargetPlatform.WP8,"WP8"},
															  {enTargetPlatform.IOS,"IOS"},
															  {enTargetPlatform.W8,"W8"}};
	}
}
