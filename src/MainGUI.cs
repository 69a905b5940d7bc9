/*
 * Draws a panel for showing slopes and lifts and for picking a season texture set. A button
 * switches between orbiting the exterior meshes and a play mode. Play mode turns on the FollowCube
 * camera, interior meshes and terrain, resets esquiador and lowers the shadow distance. Season
 * changes copy textures onto EXT_Mesh's materials.
 */
using UnityEngine;

public class MainGUI : MonoBehaviour {
	
	public enum TexSeasons{
		Invierno,
		Verano,
		Mapa
		
	};
	
	public Camera myCamera;
	public GameObject esquiador;
	public MeshRenderer[] EXT_Meshes;
	public MeshRenderer[] INT_Meshes;
	public MeshRenderer EXT_Mesh;
	public Terrain INT_Terrain;
	public MeshRenderer EXT_pista;
	public MeshRenderer EXT_remonte_1;
	public MeshRenderer EXT_remonte_2;
	public bool m_buttonPistas=false;
	public bool m_buttonRemontes=false;
	public TexSeasons m_season;
	/// <summary>
	/// Holds the season applied on the last GUI pass. Start sets it equal to m_season, so the
	/// starting season's materials are not applied until the season changes.
	/// </summary>
	TexSeasons m_prevSeason;
	public Material[] summerMat;
	public Material[] winterMat;
	public Material[] mapaMat;
	
	void Start () {
	
		setEnableMeshArray(EXT_Meshes, true);
		setEnableMeshArray(INT_Meshes, false);
		INT_Terrain.enabled = false;
		playing = false;
		m_prevSeason = m_season;
	}
	
	// Update is called once per frame
	void Update () {	
	}

	private string textPlayButton = "Jugar";
	private bool playing;

	void OnGUI () {
		if(!playing){
			GUI.Box(new Rect(10,10,250,85), string.Empty);
			
			m_buttonPistas = GUI.Toggle(new Rect(15, 15, 150, 20), m_buttonPistas, "Mostrar Pistas");
			EXT_pista.enabled = m_buttonPistas;
			m_buttonRemontes = GUI.Toggle(new Rect(15, 40, 150, 20), m_buttonRemontes, "Mostrar Remontes");
			EXT_remonte_1.enabled = m_buttonRemontes;
			EXT_remonte_2.enabled = m_buttonRemontes;
			
			// A toggle drawn as on returns true on every pass, so the m_prevSeason check keeps
			// textures from being copied again on each GUI event.
			if(GUI.Toggle(new Rect(180, 15, 150, 20), m_season==TexSeasons.Invierno, "Invierno")){
				m_season = TexSeasons.Invierno;
				if(m_season != m_prevSeason)
					changeMaterials(winterMat);		
			}
			if(GUI.Toggle(new Rect(180, 40, 150, 20), m_season==TexSeasons.Verano, "Verano")){
				 
				m_season = TexSeasons.Verano;
				if(m_season != m_prevSeason)
					changeMaterials(summerMat);
			}
			if(GUI.Toggle(new Rect(180, 65, 150, 20), m_season==TexSeasons.Mapa, "Mapa")){
				 
				m_season = TexSeasons.Mapa;
				if(m_season != m_prevSeason)
					changeMaterials(mapaMat);
			}
			m_prevSeason = m_season;
		}
		
		
		// The options panel is hidden while playing, so the button moves up into its place.
		float y = playing ? 10 : 100;
		if(GUI.Button(new Rect(10, y, 60, 30), textPlayButton)){
			// The button label doubles as the mode flag: Jugar enters play mode and Salir leaves
			// it.
			if(textPlayButton == "Jugar"){
				textPlayButton = "Salir";
				ClickJugar();
			}else{
				textPlayButton = "Jugar";
				ClickSalir();
			}
		}
	}
	
	void ClickJugar(){
		myCamera.GetComponent<MouseOrbit>().enabled = false;
		myCamera.GetComponent<FollowCube>().enabled = true;
		
		setEnableMeshArray(EXT_Meshes,false);
		setEnableMeshArray(INT_Meshes, true);
		INT_Terrain.enabled = true;
		
		esquiador.GetComponent<MoveCube>().ResetPosition();
		playing = true;
		
		QualitySettings.shadowDistance = 300;
	}
	
	void ClickSalir(){
		myCamera.GetComponent<MouseOrbit>().enabled = true;
		myCamera.GetComponent<FollowCube>().enabled = false;
		setEnableMeshArray(EXT_Meshes,true);
		setEnableMeshArray(INT_Meshes, false);
		INT_Terrain.enabled = false;
	
		playing = false;
		QualitySettings.shadowDistance = 2000;
		
	}
	
	private void setEnableMeshArray(MeshRenderer[] meshArray, bool enableValue){
		foreach(MeshRenderer mesh in meshArray){
			mesh.enabled = enableValue;
		}
	}
	
	void changeMaterials(Material[] matArray){
		foreach(Material meshMat in EXT_Mesh.renderer.materials){
			foreach(Material myMat in matArray){
				
				// Compares the two characters starting at index 7 of each name. On a match, the
				// mesh material takes that set's main texture, and later matches overwrite earlier
				// ones.
				if( string.Compare(meshMat.name,7, myMat.name,7,2) ==0  ){
					meshMat.SetTexture("_MainTex",myMat.GetTexture("_MainTex"));
				}
				
			}
		}
	}
}
