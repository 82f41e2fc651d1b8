/*
 * Parses the config XML from Resources into static fields for store, version string and version
 * code. These fields keep their defaults until Load runs.
 */
using UnityEngine;
using static Sparrow;
using System.Xml.Linq;
using SparrowConfig;

public class SparrowConfigIO
{

    public static AndroidStore _store;
    public static string _version;
    public static int _versionCode ;
	
	public static void Load()
	{		
        XDocument doc = null;  
		XElement el;

        string xmlContents = (Resources.Load(SCPaths.CONFIG_RESOURCE_NAME) as TextAsset).ToString();
        doc = XDocument.Parse(xmlContents);        
	
		// GooglePlay is the fallback. If several store children exist, the last match in
		// dictionary enumeration order wins.
		_store = AndroidStore.GooglePlay;
		el = doc.Root.Element(SCXMLTags.STORE);
		
		if(el != null)
		{
			foreach(var store in SCTargets._targetStores)
			{
				// The child tag must equal the enum name, for example <Amazon/>.
				if(el.Element(store.Value.ToString()) != null)
				{
					_store = store.Value;
				}
			}
		}

        el = doc.Root.Element(SCXMLTags.BUNDLE_VERSION);
        if(el != null)
        {
            _version = el.Value;
        }

        el = doc.Root.Element(SCXMLTags.BUNDLE_VERSION_CODE);
        if (el != null)
        {
			// On a non-numeric value, TryParse sets _versionCode to 0.
			int.TryParse(el.Value, out _versionCode);
        }
	}
}
