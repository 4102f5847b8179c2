/*
 * Builds a 10 by 10 grid of separate quads under container, all using mat, whose texture Start
 * takes from the Invoke component on the Managers object. Each quad gets random corner depths
 * scaled by vt against this object's position. Its UVs cover its own tenth of the texture in each
 * direction, so the tiles together show the whole texture. makePlane centres each mesh on its
 * bounds, places the object there, and adds a collider and a RotateWithCam.
 */
using UnityEngine;

public class PlaneManager : MonoBehaviour {
    public Texture2D barriere;
    public Material mat;
    public GameObject container;

    void Start () {
        mat.mainTexture = GameObject.Find("Managers").GetComponent<Invoke>().tex;

        float planeSize = 1f;

        float xblock = 10f;
        float yblock = 10f;

        float xnum = 1f;
        float ynum = 1f;

        // Half the grid width; with the half tile added below, tiles are centred on the origin:
        // indexes 0 to 9 become -4.5 to 4.5.
        float dx = xblock * xnum / 2f;
        float dy = yblock * ynum / 2f;

        // pos is the tile's centred position, while rel_pos is its grid index, from which
        // makePlane picks the tile's UV square.
        for (int i = 0; i < xblock; i++)
        {
            for (int j = 0; j < yblock; j++)
            {
                Vector3 pos = new Vector3(i - dx + 0.5f, j - dy + 0.5f, 0);
                Vector3 rel_pos = new Vector3(i, j, 0);
                makePlane(pos, rel_pos, true, false, xblock, yblock, planeSize);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    static float randz() {
        return Random.Range(-0.5f, 0.5f);
    }

    /// <summary>
    /// Scales x and y by (c.z - z) / c.z against the given point, this object's position; r is 1 at
    /// z = 0. Example: c.z -10 and z 2 give 1.2, so deeper corners spread outward.
    /// </summary>
    static Vector3 vt(float x, float y, float z, Vector3 camera) {
        float r = (camera.z - z) / camera.z;
        return new Vector3(x * r, y * r, z);
    }

    static Vector3 mid(Vector3 max, Vector3 min) {
        return new Vector3((max.x + min.x)/2f, (max.y + min.y) / 2f, (max.z + min.z) / 2f);
    }

    /// <summary>
    /// Component-wise maximum, so the box corner it returns need not be one of the four points; min
    /// works the same way.
    /// </summary>
    static Vector3 max(Vector3 a, Vector3 b, Vector3 c, Vector3 d) {
        float x = b.x > a.x ? b.x : a.x;
        if (c.x > x) x = c.x;
        if (d.x > x) x = d.x;

        float y = b.y > a.y ? b.y : a.y;
        if (c.y > y) y = c.y;
        if (d.y > y) y = d.y;

        float z = b.z > a.z ? b.z : a.z;
        if (c.z > z) z = c.z;
        if (d.z > z) z = d.z;

        return new Vector3(x, y, z);
    }

    static Vector3 min(Vector3 a, Vector3 b, Vector3 c, Vector3 d) {
        float x = b.x < a.x ? b.x : a.x;
        if (c.x < x) x = c.x;
        if (d.x < x) x = d.x;

        float y = b.y < a.y ? b.y : a.y;
        if (c.y < y) y = c.y;
        if (d.y < y) y = d.y;

        float z = b.z < a.z ? b.z : a.z;
        if (c.z < z) z = c.z;
        if (d.z < z) z = d.z;

        return new Vector3(x, y, z);
    }

    public GameObject makePlane(Vector3 pos, Vector3 delta, bool useCollider,
        bool useAlpha, float numBlocX, float numBlocY, float planeSize)
    {
        GameObject go = new GameObject("@@");

        MeshFilter meshFilter = (MeshFilter)go.AddComponent(typeof(MeshFilter));
        MeshRenderer renderer = (MeshRenderer)go.AddComponent(typeof(MeshRenderer));

        renderer.material = mat;

        // Component code
        Mesh mesh = meshFilter.sharedMesh;
        // A new MeshFilter starts without a mesh; assigning mesh and then reading sharedMesh
        // yields that same new mesh.
        if (mesh == null)
        {
            meshFilter.mesh = new Mesh();
            mesh = meshFilter.sharedMesh;
        }

        // One random base depth per quad, with each corner jittered by up to 0.5, so a quad is
        // generally not flat.
        float z = Random.Range(-2f, 5f);

        // UV origin is grid index over count. Example: index 3 of 10 gives 0.3, and a tile spans
        // 0.1, so 0.3 to 0.4.
        float dx = delta.x / numBlocX; // 0 - 1
        float dy = delta.y / numBlocY; // 0 - 1

        float zx = planeSize / numBlocX; // 0 - 1
        float zy = planeSize / numBlocY; // 0 - 1

        float h = planeSize / 2.0f;

        mesh.Clear();

        Vector3 bottomLeft = vt(pos.x - h, pos.y - h, z + randz(), this.transform.position);
        Vector3 bottomRight = vt(pos.x + h, pos.y - h, z + randz(), this.transform.position);
        Vector3 topRight = vt(pos.x + h, pos.y + h, z + randz(), this.transform.position);
        Vector3 topLeft = vt(pos.x - h, pos.y + h, z + randz(), this.transform.position);

        Vector3 boundsMax = max(bottomLeft, bottomRight, topRight, topLeft);
        Vector3 boundsMin = min(bottomLeft, bottomRight, topRight, topLeft);

        Vector3 boundsMid = mid(boundsMax, boundsMin);

        // Vertices are stored relative to the bounds centre, and the object is placed at that
        // centre, so each quad rotates about its middle.
        mesh.vertices = new Vector3[] { bottomLeft - boundsMid, bottomRight - boundsMid, topRight - boundsMid, topLeft - boundsMid };
        mesh.normals = new Vector3[] { new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1) };
        mesh.uv = new Vector2[] { new Vector2(dx, dy), new Vector2(dx+zx, dy), new Vector2(dx+zx, dy+zy), new Vector2(dx, dy+zy) };
        // Seen from -Z, both triangles run clockwise, so the front face points toward -Z, matching
        // the normals.
        mesh.triangles = new int[] { 2, 1, 0, 0, 3, 2 };

        mesh.RecalculateBounds();
        mesh.Optimize();

        if (useCollider)
        {
            MeshCollider collider = (MeshCollider)go.AddComponent(typeof(MeshCollider));
            // The collider shares the same mesh as the renderer.
            collider.sharedMesh = mesh;
        }
        // Parented first, then given a world position, so the quad ends up at boundsMid in world
        // space.
        go.transform.parent = container.transform;
        go.transform.position = boundsMid;
        go.AddComponent<RotateWithCam>();
        RotateWithCam comp = go.GetComponent<RotateWithCam>();
        // The integer overload excludes the upper bound, so the scale is 0, 1 or 2.
        comp.scale = Random.Range(0, 3);
        comp.rotateAround = new Vector3(1f, 1f, 1f);

        return go;
    }
}
