using UnityEngine;
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// Draws one particle per tree from a position file. It needs a ParticleSystem on the same object.
/// </summary>
public class ParticleTrees : MonoBehaviour {
	
    public int TreeCount = 0;
	private ParticleSystem.Particle[] mTrees;
	
	
	//su tamaño en el juego
  public int TreeSize = 1;
	public string positionsFile = string.Empty;
	
	// To load the csv data file on plane.
	private List<Vector3> positions = new List<Vector3>();

// Use this for initialization
void Start () {

		// Load data file(csv).
		LoadFile();
		
		// Create the particles
		mTrees = new ParticleSystem.Particle[this.TreeCount];
		
		// Set the positions of the particles
		int i=0;
		foreach (Vector3 t in positions) {
			// Raised by half its size, so a size of 1 lifts the tree by 0.5.
			mTrees[i].position = new Vector3(t.x, t.y + TreeSize/2f, t.z);
			mTrees[i].size = TreeSize;
			
			++i;
		}
		// Set the particles
		particleSystem.SetParticles(mTrees, mTrees.Length);
	}// void Start() end;
	
	// Update is called once per frame
	void Update () {
	}
	
	void LoadFile(){
		positions.Clear();
		if(File.Exists(positionsFile)){
		char[] splitters = {' ','\t'};
		using(StreamReader sr = new StreamReader(positionsFile)){
				while(!sr.EndOfStream){
				 	string line = sr.ReadLine();
					// Decimal commas become dots, so "1,5" reads as 1.5 in any locale. Fields are split
					// on runs of spaces or tabs.
					string[] result = line.Replace(',', '.').Trim(splitters).Split(splitters, StringSplitOptions.RemoveEmptyEntries);
					// Lines with fewer than three fields are skipped and not counted.
					if (result.Length >= 3)
					{
						positions.Add (new Vector3(float.Parse(result[0], CultureInfo.InvariantCulture), float.Parse(result[1], CultureInfo.InvariantCulture), float.Parse(result[2], CultureInfo.InvariantCulture)));
						TreeCount++;
					}
				}
			}}
		else{
			Debug.Log ("Archivo de posiciones no encontrado.");
		}
		
	}
}
