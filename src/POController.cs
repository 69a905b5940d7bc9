using UnityEngine;
using System.Collections;

/// <summary>
/// Lives for the whole run. Awake marks it and everything it spawns with DontDestroyOnLoad, so the
/// camera, light, compass, logo and language survive scene loads.
/// </summary>
public class POController : MonoBehaviour {

	//variables que activan la carga del logo
	public bool Logo = true;

	//variables para cargar las luces
	public GameObject DirectionalLight;
	public GameObject Brujula;
	public GameObject LogoBrireRel;
	public bool Luz;
	public bool brujula;

	//referencias a las instancias para poder gestionar su estado (activar o desactivar)
	GameObject goDirectionalLight;
	GameObject goBrujula;
	GameObject goLogoBrireRel;

	//camara inicial y cambio de posicion final de la camara sirven para determinar la posicion inicial de la vista general
	public Transform posicionInicial;
	public Transform lastCamera;
	public int zonaActiva;

	//variables para la carga de los asset bundles
	public string AssetBundleTexturaGlobal;
	public string AssetBundleTexturasInvierno;
	public WWW texturaGlobal;
	public WWW texturasInvierno;

	//eventos para saber cuando han cargado los assetbundles
	public delegate void TexturaGlobalCargadaHandler();
	public delegate void TexturasInviernoCargadasHandler();
	public event TexturaGlobalCargadaHandler TexturaGlobalCargada;
	public event TexturaGlobalCargadaHandler TexturasInviernoCargadas;
	
	//variables para saber en que estado estan los assetbundles
	public bool texturaGlobalCargada;
	public bool texturasInviernoCargadas;

	//variables que controlan el evento de cambio de lenguaje
	public languages lang;
	public delegate void LanguageChangedEventHandler();
	public event LanguageChangedEventHandler LanguageChanged;

	//container with logosBrireRel depending of the language
	public Texture[] logosBrireRel;
	
	//Use this for initialization
	void Start () {
		zonaActiva = 4;
		// After Awake, lastCamera is this object's own transform, so this moves the controller
		// itself to the start view.
		if (lastCamera != null && posicionInicial != null) {
			this.lastCamera.position = this.posicionInicial.position;
			this.lastCamera.rotation = this.posicionInicial.rotation;
		}
		// Awake has already built the persistent objects, so they survive this switch to scene 1.
		Application.LoadLevel(1);
	}

	// Update is called once per frame
	void Update () {
	}

	void Awake()
	{
		// Awake runs before Start, so everything is marked persistent before the level load in
		// Start.
		DontDestroyOnLoad(this.gameObject);

		// A marker at the origin, turned 180 degrees about Y and kept across scenes.
		GameObject goNorte = new GameObject();
		goNorte.name = "Norte";
		goNorte.transform.position = Vector3.zero;
		goNorte.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
		DontDestroyOnLoad(goNorte);

		if(Luz)
		{
			goDirectionalLight = Instantiate(DirectionalLight) as GameObject;
			goDirectionalLight.name = "Directional light";
			DontDestroyOnLoad(goDirectionalLight);
		}

		if(brujula)
		{
			goBrujula = Instantiate(Brujula) as GameObject;
			goBrujula.name = "BrujulaConCamara";
			DontDestroyOnLoad(goBrujula);
		}

		if(Logo)
		{
			goLogoBrireRel = Instantiate(LogoBrireRel) as GameObject;
			goLogoBrireRel.name = "LogoBrireRel";

			GameObject logo = null;

			foreach (Transform t in goLogoBrireRel.transform)
		    	if (t.gameObject.name == "LogoGVGUI")
				{
		        	logo = t.gameObject;
					break;
				}

			// Starts on the Spanish logo to match the lang default set below.
			logo.guiTexture.texture = logosBrireRel[0];
			DontDestroyOnLoad(goLogoBrireRel);
		}

		// From here on, SetLastCamera moves this object's transform rather than a separate camera.
		lastCamera = this.transform;

		lang = languages.es;
	}

	public int GetZonaActiva()
	{
		return zonaActiva;
	}

	public void SetZonaActiva(int zona)
	{
		zonaActiva = zona;
	}

	public Transform GetLastCamera()
	{
		return lastCamera;
	}

	public void SetLastCamera(Transform set)
	{
		// Only position and rotation are copied; scale is left as it is.
		this.lastCamera.position = set.position;
		this.lastCamera.rotation = set.rotation;
	}

	/// <summary>
	/// goBrujula exists only if brujula was true in Awake. The flag guards the call, and the two
	/// setters below follow the same rule.
	/// </summary>
	public void SetActiveBrujula(bool state)
	{
		if(brujula)
			goBrujula.SetActive(state);
	}

	public void SetActiveDirectionalLight(bool state)
	{
		if(Luz)
			goDirectionalLight.SetActive(state);
	}

	public void SetActiveLogoBrireRel(bool state)
	{
		if(Logo)
			goLogoBrireRel.SetActive(state);
	}

	public void StartLoading()
	{
		StartCoroutine(LoadGlobalTexture());
		StartCoroutine(LoadTexturasInvierno());
	}

	public void SetLanguage(languages set)
	{
		lang = set;	

		// goLogoBrireRel exists only with Logo, as in the setters above.
		if(Logo)
		{
			GameObject logo = null;

			foreach (Transform t in goLogoBrireRel.transform)
		    	if (t.gameObject.name == "LogoGVGUI")
				{
		        	logo = t.gameObject;
					break;
				}
		
			// logosBrireRel must hold the es, en and cat logos at indices 0, 1 and 2. Any other value
			// falls back to Spanish.
			switch(set)
			{
			  case languages.es:
				logo.guiTexture.texture = logosBrireRel[0];
			    break;
			  case languages.en:
				logo.guiTexture.texture = logosBrireRel[1];
			    break;
			  case languages.cat:
				logo.guiTexture.texture = logosBrireRel[2];
			    break;
			  default:
				logo.guiTexture.texture = logosBrireRel[0];
			    break;
			}
		}

		// This fires after the logo swap, so handlers already see the new lang through
		// GetLanguage.
		if(LanguageChanged != null)
			LanguageChanged();
	}

	public languages GetLanguage()
	{
		return lang;
	}

	IEnumerator LoadGlobalTexture()
	{
		// Version 0 means a cached bundle with that version is reused instead of downloaded again.
		WWW myAsset = WWW.LoadFromCacheOrDownload(AssetBundleTexturaGlobal, 0);
		
		// Wait for download to complete
		yield return myAsset;
		texturaGlobal = myAsset;
		// The flag is set before the event, so handlers and later pollers agree that the bundle is
		// loaded.
		texturaGlobalCargada = true;
		
		if(TexturaGlobalCargada != null)
	      	TexturaGlobalCargada();
	}

	IEnumerator LoadTexturasInvierno()
	{
		// This request skips the bundle cache; the address is passed as given.
		WWW myAsset = new WWW(AssetBundleTexturasInvierno);
		
		// Wait for download to complete
		yield return myAsset;
		texturasInvierno = myAsset;
		texturasInviernoCargadas = true;

		if(TexturasInviernoCargadas != null)
	      	TexturasInviernoCargadas();
	}
}
