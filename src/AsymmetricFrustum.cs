/*
 * Shifts the camera's view off-centre once at start by writing the two asymmetry values into the
 * projection matrix's skew terms.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AsymmetricFrustum : MonoBehaviour 
{
	[Range(-1f, 1f)]
	public float HorizontalAsymmetry;
	
	[Range(-1f, 1f)]
	public float VerticalAsymmetry;
	
	// Use this for initialization
	void Start () 
	{
		Matrix4x4 projMatrix = camera.projectionMatrix;
		
		projMatrix[0, 2] = HorizontalAsymmetry;
		projMatrix[1, 2] = VerticalAsymmetry;

		camera.projectionMatrix = projMatrix;
	}
}
