/*
 * Loads an asset bundle from the AssetBundles folder next to the data folder, then replaces the
 * scene's lightmaps with far textures from that bundle.
 */
using UnityEngine;
using System.Collections;

public class LightMapSwitch : MonoBehaviour {
	public string assetBundle;
	public string farmap;
	// Use this for initialization
	void Start () {
		StartCoroutine(LoadLightMap());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator LoadLightMap(){
		var myAsset = new WWW(Application.dataPath +"/../AssetBundles/"+assetBundle);
        yield return myAsset;

		
		// The current lightmap count is kept. Entry i loads farmap-i, so three maps load farmap-0,
		// farmap-1 and farmap-2.
		LightmapData[] lightmaparray = new LightmapData[LightmapSettings.lightmaps.Length];
		
		for(int i = 0; i < lightmaparray.Length; i++){
			LightmapData mapData = new LightmapData();
			mapData.lightmapFar = myAsset.assetBundle.Load (farmap +"-"+i) as Texture2D;
			
			lightmaparray[i] = mapData;
		}	
		
        // Single mode uses only the far map, which is the only one filled here.
        LightmapSettings.lightmapsMode = LightmapsMode.Single;
        LightmapSettings.lightmaps = lightmaparray;
	}
	
	
}
