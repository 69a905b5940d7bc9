/*
 * Builds a flat, textured quad for a GUI camera and scales it from a reference resolution to the
 * current screen. Awake saves the Inspector Size and Offset, subscribes to the optional observer,
 * then runs AdjustScale, BuildGeometry and SetPositions in that order. A screen size change
 * repeats the same sequence after freeing the previous mesh. AdjustScale must come first, because
 * BuildGeometry reads the scaled Size and Offset. The box collider is fitted to the mesh bounds
 * and made a trigger.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class FixedPanel : MonoBehaviour 
{
    /// <summary>
    /// Converts the pixel corners into world points. It must be assigned before Awake, because
    /// BuildGeometry uses it unchecked.
    /// </summary>
    public Camera 				GUICamera;      
    public int                  ReferenceWidth = 1920;
    public int                  ReferenceHeight = 1080;
	/// <summary>
	/// x and y give the quad's bottom-left corner in reference pixels. z is a depth: it is not
	/// scaled and becomes the local z position.
	/// </summary>
	public Vector3 				Offset;

    public Vector2              Size;
	public Material 			DisplayMaterial;	// material to be displayed

	// optional components 
	public ScreenSizeObserver 	ScreenSizeChangeObserver;

    /// <summary>
    /// The Inspector values are kept so each rescale starts from them; scaling the current Size
    /// would compound across resizes.
    /// </summary>
    protected Vector2           mOriginalSize;
    protected Vector3           mOriginalOffset;

    protected float             mScale = 1.0f;

    void Awake()
    {
        mOriginalSize = Size;
        mOriginalOffset = Offset;

        if (ScreenSizeChangeObserver != null)
        {
            ScreenSizeChangeObserver.OnScreenSizeChanged += HandleOnScreenSizeChanged;
        }

        // Runs once at startup with the current resolution; later resizes go through the observer
        // callback below.
        AdjustScale(Screen.width, Screen.height);
        BuildGeometry();
        SetPositions();
    }

    void HandleOnScreenSizeChanged(int newWidth, int newHeight)
    {
        AdjustScale(newWidth, newHeight);
        // The mesh of the last build is freed before the rebuild makes a new one.
        Destroy(GetComponent<MeshFilter>().sharedMesh);
        BuildGeometry();
        SetPositions();
    }

    void AdjustScale(int w, int h)
    {
        float ratioX = (float)w / (float)ReferenceWidth;
        float ratioY = (float)h / (float)ReferenceHeight;

        // Only the height ratio is used, so both axes scale by the same factor. At 1280x720
        // against 1920x1080 the factor is 0.667, and a Size of (300, 150) becomes (200, 100).
        mScale = ratioY;

        Size = mOriginalSize * mScale;

        // z is restored because it is a depth, not a pixel distance.
        float oldz = Offset.z;
        Offset = mOriginalOffset * mScale;
        Offset.z = oldz;
    }

    void SetPositions()
    {
        // Local x and y are reset to zero, and the object moves along its parent's forward axis by
        // Offset.z.
        transform.localPosition = Vector3.forward * Offset.z; 
    }

    void OnDestroy() 
    {
        // The observer may outlive this panel, so the handler goes with it.
        if (ScreenSizeChangeObserver != null)
        {
            ScreenSizeChangeObserver.OnScreenSizeChanged -= HandleOnScreenSizeChanged;
        }

        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter != null) 
        {
            // Both the mesh and the material are destroyed here, as the panel is being torn down.
            DestroyImmediate(filter.mesh);
        }

        MeshRenderer renderer = GetComponent<MeshRenderer>();
        if (renderer != null) 
        {
            DestroyImmediate(renderer.material);
        }
    }

    // builds a quad covering the screen area given by Offset and Size
    void BuildGeometry() 
    {

        MeshFilter filter = GetComponent<MeshFilter>();
        // A new mesh is made on every rebuild, including each screen size change, whose handler
        // frees the old one.
        Mesh mesh = new Mesh();
        filter.mesh = mesh;

        Vector3[] vertices = new Vector3[4];

        // Corners go bottom-left, bottom-right, top-right, top-left in screen pixels at depth 0.
        // The triangle and UV arrays below rely on this order.
        vertices[0] = GUICamera.ScreenToWorldPoint(new Vector3(Offset.x, Offset.y, 0));
        vertices[1] = GUICamera.ScreenToWorldPoint(new Vector3(Offset.x + Size.x, Offset.y, 0));
        vertices[2] = GUICamera.ScreenToWorldPoint(new Vector3(Offset.x + Size.x, Offset.y + Size.y, 0));
        vertices[3] = GUICamera.ScreenToWorldPoint(new Vector3(Offset.x, Offset.y + Size.y, 0));

        mesh.vertices = vertices;

        int[] tri = new int[6];

        // The two triangles share the 0–2 diagonal. Their winding decides which face is drawn.
        tri[0] = 0;
        tri[1] = 3;
        tri[2] = 2;
        
        tri[3] = 2;
        tri[4] = 1;
        tri[5] = 0;

        mesh.triangles = tri;

        Vector3[] normals = new Vector3[4];

        // All four normals point back toward the camera.
        normals[0] = -GUICamera.transform.forward;
        normals[1] = -GUICamera.transform.forward;
        normals[2] = -GUICamera.transform.forward;
        normals[3] = -GUICamera.transform.forward;

        mesh.normals = normals;

        Vector2[] uv = new Vector2[4];

        // The UVs follow the vertex order, so the texture's bottom-left sits at the quad's
        // bottom-left without flipping.
        uv[0] = new Vector2(0, 0);
        uv[1] = new Vector2(1, 0);
        uv[2] = new Vector2(1, 1);
        uv[3] = new Vector2(0, 1);

        mesh.uv = uv;

        // The bounds must be fresh before the collider below copies them.
        mesh.RecalculateBounds();

        MeshRenderer renderer = GetComponent<MeshRenderer>();
        if (renderer != null) 
        {
            renderer.material = DisplayMaterial;
        }

        BoxCollider collider = GetComponent<BoxCollider>();
        if (collider != null) 
        {
            collider.center = filter.sharedMesh.bounds.center;
            collider.size = filter.sharedMesh.bounds.size;
            collider.isTrigger = true;
        }
    }
}
