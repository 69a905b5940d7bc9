/*
 * Once the asset bundle has downloaded, the first texture named in textura becomes the main
 * texture of every listed material. Without materialSwitch, it goes on this object's shared
 * material instead.
 */
using UnityEngine;
using System.Collections;

public class LoadTexture : MonoBehaviour {
	
	public string assetBundle;
	public string[] textura;
	public bool materialSwitch = false;
	public Material[] materials;
	
	public bool activo = true;
	// Use this for initialization
	void Start () {
		// When activo is false, nothing is loaded.
		if(activo)
			StartCoroutine (LoadAssetBundle());
	}
	
	IEnumerator LoadAssetBundle () {
		var myAsset = new WWW(Application.dataPath +"/../AssetBundles/"+assetBundle);
        yield return myAsset;
			
		if(materialSwitch){
			foreach(Material material in materials){
				material.mainTexture = myAsset.assetBundle.Load (textura[0]) as Texture;
			}
		}else{
			MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
			if(mr != null){
				mr.sharedMaterial.mainTexture = myAsset.assetBundle.Load (textura[0]) as Texture;
				// The second named texture becomes the bump map only when the renderer holds more
				// than one material. It still goes onto the first shared material, which every
				// object using that material shares.
				if(mr.sharedMaterials.Length > 1)
					mr.sharedMaterial.SetTexture("_BumpMap", myAsset.assetBundle.Load (textura[1]) as Texture);
			}
		}
		
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
