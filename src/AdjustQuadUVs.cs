/*
 * Narrows a four-vertex mesh's UVs so it shows only the first of FrameCount equal horizontal
 * slices of its texture. It runs once at start, in the editor as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AdjustQuadUVs : MonoBehaviour {

    public int FrameCount = 1;
	
	// Use this for initialization
	void Start () {
        AdjustUVs();
	}
	
    void AdjustUVs()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter != null)
        {
            // sharedMesh is edited in place, so every object using this mesh gets the new UVs.
            Mesh mesh = meshFilter.sharedMesh;
            if (mesh != null)
            {
                // it's  a quad, adjust the UVs
                if (mesh.uv.Length == 4)
                {
                    // With FrameCount 1 or less the UVs are left alone; with 4, u runs from 0 to
                    // 0.25, a quarter of the texture width.
                    if (FrameCount > 1)
                    {
                        Vector2[] coords = new Vector2[4];
                        coords[0] = new Vector2(0, 0);
                        coords[1] = new Vector2(1.0f  / FrameCount, 1);
                        coords[2] = new Vector2(1.0f  / FrameCount, 0);
                        coords[3] = new Vector2(0, 1);

                        mesh.uv = coords;
                        mesh.UploadMeshData(false);
                    }
                }
            }
        }
    }
}
