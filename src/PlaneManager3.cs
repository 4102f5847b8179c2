using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class is instanciated once. It is responsible for creating blocks (images pieces) on 6 different layers.
/// </summary>
public class PlaneManager3 : MonoBehaviour {

	public int DifficultyLevel = 2;		// difficulty level nb of containers to display
	public bool autoDestroyTexture = true;	// not used for the moment

	public List<GameObject> planes;		// all the pieces (for each level)

	public Texture2D barriere;			// thin black outline texture to delimit pieces ?

	public Material mat;				// material used for creating pieces (they all have the same material but different uv)

	public GameObject container;		// layer 1
	public GameObject container2;		// layer 2
	public GameObject container3;		// etc...
	public GameObject container4;
	public GameObject container5;
	public GameObject container6;

	public GameObject targetContainer;	// layer for the tutorial target

	public GameObject targetCamera;		// camera only used for target layer

	// singleton
	private static PlaneManager3 instance;
	
	public static PlaneManager3 Instance
	{
		get { return instance; }   
	}

	/// <summary>
	/// Movement speed is 2 divided by the layer count: 1 layer gives 2, 6 layers give about 0.33.
	/// Zero would divide by zero.
	/// </summary>
	public void setDifficulty(int difficulty){
		DifficultyLevel = difficulty;
		if (MoveManager.Instance != null)
			MoveManager.Instance.setMoveSpeed(2.0f/difficulty);
	}

	/// <summary>
	/// A second instance destroys the old one and takes its place; a repeat call on the same instance
	/// does nothing.
	/// </summary>
	void Awake()
	{
		if (instance != null && instance!=this)
		{
			Destroy (instance);
			instance = this;
			Debug.Log("PlaneManager3 deja instancé !");
			return ;
		}
		instance = this;
	}
	
	// used to always force build (used for wizards, non needed now)
	public bool forceAtStart = false;
	
	void Start()
	{
		if (forceAtStart)
			startOrRestartGame(false);
	}

	public void startOrRestartGame(bool SpecialBuildForLogo)
	{
		startOrRestartGame(SpecialBuildForLogo,false, GlobalVar.Instance.currentDifficulty);		// default : not four images game
	}

	private static bool isForLogo = false;	// used to differenciate appear and disappear effects so that logo doesn't show the solved image

	/// <summary>
	/// Old tiles are removed with DestroyImmediate, mesh first, so no tile from the last round is
	/// left in planes or still falling.
	/// </summary>
	public void startOrRestartGame(bool SpecialBuildForLogo,bool FourImages, GlobalEnums.enumDifficulty FourImagesDifficulty)
	{
		isForLogo = SpecialBuildForLogo;

		// destroy all falling tiles (on start and WIN, because when pausing / restarting and falling can continue)
		if (planes != null)
		{
			for (int i = 0; i < planes.Count; i++)
			{
				DestroyImmediate(planes[i].GetComponent<MeshRenderer>());
				DestroyImmediate(planes[i].GetComponent<MeshCollider>());
				DestroyImmediate(planes[i].GetComponent<MeshFilter>().sharedMesh);
				DestroyImmediate(planes[i].GetComponent<MeshFilter>());
				DestroyImmediate(planes[i]);
			}
			planes.Clear();
		}

		switch (GlobalVar.Instance.currentDifficulty)
		{
		case GlobalEnums.enumDifficulty.Easy:	GlobalVar.Instance.DifficultyLevel = 1;	break;
		case GlobalEnums.enumDifficulty.Normal:	GlobalVar.Instance.DifficultyLevel = 2;	break;
		case GlobalEnums.enumDifficulty.Hard:	GlobalVar.Instance.DifficultyLevel = 6;	break;
		}
		// Must run before any tiles are made: makePlane uses DifficultyLevel for idx %
		// DifficultyLevel to pick a layer.
		setDifficulty ( GlobalVar.Instance.DifficultyLevel ) ;

		cntPiece = 0;

		// The matLogo texture is kept; any other last texture is destroyed before the new one is
		// set.
		if (mat.name != "matLogo"){
				Destroy( mat.mainTexture );					// delete last texture to prevent leaking.
		}
		mat.mainTexture=null;

		// tex contains the image to slice
		mat.mainTexture = GameObject.Find("Managers").GetComponent<Invoke>().tex;

		// Clamp keeps edge tiles from sampling the far side of the image.
		mat.mainTexture.wrapMode = TextureWrapMode.Clamp;

		planes = new List<GameObject>();

		float planeSize = 1.0f;
		float numBlocX = 10;
		float numBlocY = 10;

		float gridX = 1.0f;	// was 0.5f in version 1.0 (creates gaps between pieces)
		float gridY = 1.0f;

		// A 10 by 10 grid centred on zero: tile x=0 sits at -4.5 and tile x=9 at 4.5.
		float minX = (numBlocX * gridX) / 2.0f;
		float minY = (numBlocY * gridY) / 2.0f;

		for (int x = 0; x < numBlocX; x++)
		{
			for (int y = 0; y < numBlocY; y++)
			{
				planes.Add( makePlane( new Vector3(x -  minX + 0.5f, y - minY + 0.5f, 0), new Vector3(x, y, 0) , false /*colliders*/,
				                      false, numBlocX, numBlocY, planeSize, cntPiece,FourImages, FourImagesDifficulty));
				cntPiece++;
			}
		}
	}

	public void hideTutoTarget(){	// hide the target layers
		if (targetContainer != null)
			targetContainer.SetActiveRecursively(false);
		if (targetCamera != null)
			targetCamera.SetActiveRecursively(false);
	}

	private int cntPiece;
	
	// make a random nb between (-0.25 -> 0.25) or (-0.5 -> 0.5) depending on logo / game
	private static float randz()
	{
		if (isForLogo)	// smaller depth spread for the logo
			return UnityEngine.Random.Range(-.25f,.25f);
		else
			return UnityEngine.Random.Range(-.5f,.5f);
	}

	// convert x,y,z vector to screen position (compute position to center image)
	private static Vector3 vt (float x, float y, float z, Vector3 camera)
	{
		// Scales x and y by (camZ - z)/camZ, so tiles pushed to different depths keep the same
		// size on screen. For example, camZ -10 and z 5 give a scale of 1.5.
		float alpha = (camera.z - z) / camera.z;
		return new Vector3(x * alpha, y * alpha, z);
	}

	private static Vector3 mid(Vector3 max,Vector3 min)
	{
		return new Vector3((max.x+min.x)/2, (max.y+min.y)/2,(max.z+min.z)/2);
	}


	// compute the component-wise maximum and minimum of 4 vectors
	private static Vector3 max(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
	{
		float x = b.x > a.x ? b.x : a.x;

		if (c.x > x) x = c.x;

		if (d.x > x) x = d.x;

		float y = b.y > a.y ? b.y : a.y;

		if (c.y > y) y = c.y;

		if (d.y > y) y = d.y;

		
		float z = b.z > a.z ? b.z : a.z;

		if (c.z > z) z = c.z;

		if (d.z > z) z = d.z;

		
		return new Vector3(x,y,z);
	}
	private static Vector3 min(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
	{
		float x = b.x < a.x ? b.x : a.x;
		
		if (c.x < x) x = c.x;
		
		if (d.x < x) x = d.x;


		float y = b.y < a.y ? b.y : a.y;
		
		if (c.y < y) y = c.y;
		
		if (d.y < y) y = d.y;
		

		float z = b.z < a.z ? b.z : a.z;
		
		if (c.z < z) z = c.z;
		
		if (d.z < z) z = d.z;
		
		return new Vector3(x,y,z);
	}

	//this method creates a new plane and assigns a  MY material and the bitmap texture which was passed in as a bitmap
	public GameObject makePlane(Vector3 pos, Vector3 delta, bool useCollider, bool useAlpha, float numBlocX, float numBlocY, float planeSize,int idx,
	                            bool FourImages, GlobalEnums.enumDifficulty FourImagesDifficulty)
	{

		GameObject plane = new GameObject("@@" + idx);

		var mf = (MeshFilter) plane.AddComponent(typeof(MeshFilter));
		var mr = (MeshRenderer) plane.AddComponent(typeof(MeshRenderer));		 // add mesh renderer
		mr.castShadows = false;
		mr.receiveShadows = false;

		mr.material = mat;			// same mat for all tiles but different UV

		Mesh mesh = mf.sharedMesh;
		
		// create the mesh
		if (mesh == null) {
			mf.mesh = new Mesh();
			mesh = mf.sharedMesh;
		}

		// Now create a new mesh and pass in its vertices etc an example below is for a plane consists of 4 vertices and two triangles
		Vector3[] vertices = new Vector3[4];
		Vector3[] normals = new Vector3[4];
		Vector2[] uv = new Vector2[4];
		int[] triangles = new int[6];

		// swipping depends on random  ( this is for slide appear effect)
		float z = UnityEngine.Random.Range(-2f,5f);


        float fu = delta.x / numBlocX;
        float fv = delta.y / numBlocY;
        float ku = planeSize / numBlocX;
        float kv = planeSize / numBlocY;

		float halfPlaneSize = planeSize / 2;

		mesh.Clear();

		Vector3 a = vt(pos.x-halfPlaneSize, pos.y-halfPlaneSize, z + randz(), transform.position);
		Vector3 b = vt(pos.x+halfPlaneSize, pos.y-halfPlaneSize, z + randz(), transform.position);
		Vector3 c = vt(pos.x+halfPlaneSize, pos.y+halfPlaneSize, z + randz(), transform.position);
		Vector3 d = vt(pos.x-halfPlaneSize, pos.y+halfPlaneSize, z + randz(), transform.position);

		Vector3 offset;						// this vector is the offset to have the image at the center of the screen

		offset = new Vector3();



		vertices[0] = a - offset;
		vertices[1] = b - offset;
		vertices[2] = c - offset;
		vertices[3] = d - offset;

		// all normals face the camera
		normals[0] = new Vector3(0, 0, -1);
		normals[1] = new Vector3(0, 0, -1);
		normals[2] = new Vector3(0, 0, -1);
		normals[3] = new Vector3(0, 0, -1);

		// Each tile maps to a 0.1 by 0.1 UV cell. For example, tile (3,7) samples u 0.3..0.4 and v
		// 0.7..0.8.
		uv[0] = new Vector2(fu, fv);
		uv[1] = new Vector2(fu + ku, fv);
		uv[2] = new Vector2(fu + ku, fv + kv);
		uv[3] = new Vector2(fu, fv + kv);

		// Winding 2-1-0 and 0-3-2 makes the front face point toward -z, the same way as the
		// normals.
		triangles[0] = 2;
		triangles[1] = 1;
		triangles[2] = 0;
		triangles[3] = 0;
		triangles[4] = 3;
		triangles[5] = 2;
		
		// assign these new vertices blah blah to the mesh
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uv;
		mesh.triangles = triangles;
		
		// recalculate the bounds od the plane
		mesh.RecalculateBounds();
		
		mesh.Optimize();
		

		// add mesh colliders if needed
		if (useCollider)
		{
			MeshCollider mc = (MeshCollider)plane.AddComponent(typeof(MeshCollider));	// unused
			mc.sharedMesh = mesh;
		}

		// Attache le plan à la bonne couche

		if (FourImages)
		{
			switch (FourImagesDifficulty)
			{
			case GlobalEnums.enumDifficulty.Easy:
				plane.transform.parent = container.transform;
				break;
			case GlobalEnums.enumDifficulty.Normal:
 				// In the four-images layout, idx/10 is the column and idx%10 the row, so these
 				// tests split the grid into four 5 by 5 quarters. Normal puts columns 0..4 on
 				// layer 1 and 5..9 on layer 2; Hard gives each quarter its own layer.
 				if (idx % 10 < 5 && idx < 50 )
					plane.transform.parent = container.transform;
 				else if (idx % 10 < 5 && idx > 49)
 					plane.transform.parent = container2.transform;
 				else if (idx % 10 > 4 && idx < 50)
 					plane.transform.parent = container.transform;
 				else if (idx % 10 > 4 && idx > 49)
 					plane.transform.parent = container2.transform;
				break;
			case GlobalEnums.enumDifficulty.Hard:
 				if (idx % 10 < 5 && idx < 50 )
					plane.transform.parent = container.transform;
 				else if (idx % 10 < 5 && idx > 49)
 					plane.transform.parent = container2.transform;
 				else if (idx % 10 > 4 && idx < 50)
 					plane.transform.parent = container3.transform;
 				else if (idx % 10 > 4 && idx > 49)
 					plane.transform.parent = container4.transform;
				break;
			}
		}
		else
		{
			// Tiles go round the layers in turn. With DifficultyLevel 2, even idx goes to layer 1
			// and odd idx to layer 2. A value above 6 leaves some tiles with no parent.
			switch(idx % DifficultyLevel)
			{
			case 0:	plane.transform.parent=container.transform;	break;
			case 1:	plane.transform.parent=container2.transform;	break;
			case 2:	plane.transform.parent=container3.transform;	break;
			case 3:	plane.transform.parent=container4.transform;	break;
			case 4:	plane.transform.parent=container5.transform;	break;
			case 5:	plane.transform.parent=container6.transform;	break;
			}
		}

		plane.transform.position = offset;					// set the position of the new tile ( used for falling at the end )

		// Tiles start hidden; other code shows them.
		plane.SetActiveRecursively(false);					// deactivate the tile after creationg (on Play / Pause)

		return plane;
	}
	
}
