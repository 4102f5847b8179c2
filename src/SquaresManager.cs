/*
 * Builds the 100 pieces of a sliced picture: a 10 by 10 grid of quads, each showing one tenth by
 * one tenth of the texture found on the Managers object. Each quad is pushed to a random depth but
 * scaled so that, seen from a point on the z axis at this object's depth, the grid still lines up
 * into the whole picture. Each quad is parented to one of up to six containers, chosen by index or
 * by region, and a prefab square is laid out under panelCubes for each cell. startOrRestartGame
 * destroys the previous pieces before building and sets the move speed of SquareMoveManager from
 * the difficulty.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquaresManager : MonoBehaviour{
	static	SquaresManager	instance;

	public static SquaresManager Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// Rebuilt by each start; SquareMoveManager adds PieceFallDown to these on a win.
	/// </summary>
	public	List<GameObject>	planes;
	public	Texture2D			barriere;
	public	Material			mat;
	public	GameObject			container;
	public	GameObject			container2;
	public	GameObject			container3;
	public	GameObject			container4;
	public	GameObject			container5;
	public	GameObject			container6;
	
	public	GameObject			targetContainer;
	public	GameObject			targetCamera;
	
	public	GameObject			prefabSquare;
	/// <summary>
	/// Cleared but not recreated on restart, so it must already exist before the first build.
	/// </summary>
	public	List<GameObject>	squares;
	public	UIPanel				panelCubes;
	
	/// <summary>
	/// Number of containers the pieces are dealt across outside four-image mode; each start sets it
	/// from the global difficulty as 1, 2 or 6.
	/// </summary>
	public	int			DifficultyLevel = 2;
	public	bool		autoDestroyTexture = true;
	public 	bool		forceAtStart = false;
	
	int cntPiece;
	/// <summary>
	/// Static and read by the static randz, so the latest start applies to every piece built after
	/// it.
	/// </summary>
	static bool	isForLogo = false;
	
	/// <summary>
	/// moveSpeed becomes 2/difficulty: 1 gives 2, 2 gives 1 and 6 gives about 0.33, so harder
	/// levels turn less per drag or key step.
	/// </summary>
	public void setDifficulty(int difficulty){
		DifficultyLevel = difficulty;
		
		if(SquareMoveManager.Instance != null)
			SquareMoveManager.Instance.setMoveSpeed(2f/difficulty);
	}

	/// <summary>
	/// If another instance already exists, it is destroyed and this one takes its place.
	/// </summary>
	void Awake(){
		if (instance != null && instance != this) {
			Destroy(instance);
			instance = this;
			Debug.Log("SquareManager deja instancé !");
			return;
		}
		
		instance = this;
	}
	
	void Start () {
		if(forceAtStart)
		{
			startOrRestartGame(false);
		}
	}
	
	public void startOrRestartGame(bool SpecialBuildForLogo){
		startOrRestartGame(SpecialBuildForLogo, false, GlobalVar.Instance.currentDifficulty);
	}

	/// <summary>
	/// Tears down the previous pieces, applies the difficulty, swaps the material texture and then
	/// builds the grid. The difficulty level here always comes from the global setting;
	/// FourImagesDifficulty only picks how makePlane groups the pieces.
	/// </summary>
	public void startOrRestartGame(bool SpecialBuildForLogo, bool FourImages, GlobalEnums.enumDifficulty FourImagesDifficulty){
		isForLogo = SpecialBuildForLogo;
		
		if(planes != null)
		{
			// The renderer, collider, shared mesh and filter are destroyed at once, before the
			// GameObject, so the meshes made in makePlane do not outlive their pieces.
			for(int i = 0; i<planes.Count; i++)
			{
				DestroyImmediate(planes[i].GetComponent<MeshRenderer>());
				DestroyImmediate(planes[i].GetComponent<MeshCollider>());
				
				DestroyImmediate(planes[i].GetComponent<MeshFilter>().sharedMesh);
				DestroyImmediate(planes[i].GetComponent<MeshFilter>());
				
				DestroyImmediate(planes[i]);
			}
			planes.Clear();
		}
		
		if(squares != null)
		{
			for(int i = 0; i<squares.Count; i++)
			{
				DestroyImmediate(squares[i].GetComponent<MeshRenderer>());
				DestroyImmediate(squares[i].GetComponent<MeshCollider>());
				
				DestroyImmediate(squares[i].GetComponent<MeshFilter>().sharedMesh);
				DestroyImmediate(squares[i].GetComponent<MeshFilter>());
				
				DestroyImmediate(squares[i]);
			}
			squares.Clear();
		}
		
		switch(GlobalVar.Instance.currentDifficulty)
		{
		case GlobalEnums.enumDifficulty.Easy:
			GlobalVar.Instance.DifficultyLevel = 1;
			break;
		case GlobalEnums.enumDifficulty.Normal:
			GlobalVar.Instance.DifficultyLevel = 2;
			break;
		case GlobalEnums.enumDifficulty.Hard:
			GlobalVar.Instance.DifficultyLevel = 6;
			break;
		}
		setDifficulty(GlobalVar.Instance.DifficultyLevel);
		
		cntPiece = 0;
		
		// The old texture is freed unless the material is named matLogo; the new one comes from
		// the Invoke component on the Managers object.
		if(mat.name != "matLogo")
			Destroy(mat.mainTexture);
		
		mat.mainTexture = null;
		
		mat.mainTexture = GameObject.Find("Managers").GetComponent<Invoke>().tex;
		
		// Clamp stops tiles at the picture's edges from sampling the opposite edge.
		mat.mainTexture.wrapMode = TextureWrapMode.Clamp;
		
		

		planes = new List<GameObject>();
		
		
		float planeSize = 1.0f;
		
		// Gives 10 by 10 cells of size 1, centred on the origin: cell i has centre x = i - 5 +
		// 0.5, so cell 0 sits at -4.5 and cell 9 at 4.5.
		var numBlocX = 1.0f  * 10;
		var numBlocY = 1.0f  * 10;
		
		var xBlocSize = planeSize/1.0f;
		var yBlocSize = planeSize/1.0f;
		var height = numBlocY * yBlocSize/2;
		var width = numBlocX * xBlocSize/2;
		
	    for (var i = 0; i < numBlocX; i++){
	      for (var j = 0; j < numBlocY; j++){
			// idx runs column by column as i*10 + j, so idx%10 is the row and idx < 50 means the
			// left five columns; the grouping in makePlane depends on this.
			planes.Add(makePlane(new Vector3( (i - width + 0.5f),  (j - height + 0.5f), 0), new Vector3(i, j, 0), false, false, numBlocX, numBlocY, planeSize, cntPiece, FourImages, FourImagesDifficulty));
			
			
			// Squares sit 100 units apart under panelCubes, one per cell.
			GameObject tmpSquare = Instantiate(prefabSquare) as GameObject;
			tmpSquare.transform.parent = panelCubes.transform;
			tmpSquare.transform.localPosition = new Vector3(i*100, j * 100, 800);
			tmpSquare.transform.localScale = new Vector3(50, 50, 50);
			squares.Add(tmpSquare);
			
			cntPiece ++;
			
		  }
		 }
	}
	
	public void hideTutoTarget()
	{
		if(targetContainer != null)
			targetContainer.SetActiveRecursively(false);
		if(targetCamera != null)
			targetCamera.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Per-corner depth jitter of ±0.25 for the logo build and ±0.5 otherwise, so each piece is
	/// slightly tilted.
	/// </summary>
	static float randz(){
		if(isForLogo)
			return Random.Range(-0.25f, 0.25f);
		else
			return Random.Range(-0.5f, 0.5f);
	}
	
	// Scales the point (x, y) at depth z relative to the camera's depth.
	static Vector3 vt(float x, float y, float z, Vector3 camera){
		// f = (camera.z - z)/camera.z. Seen from a point on the z axis at camera.z, the result
		// lies on the same line of sight as (x, y, 0), so depth changes a piece's size but not
		// where it appears. For example, camera.z -10 and z 5 give f 1.5. camera.z must not be 0.
		float f = (camera.z-z) / camera.z;
		return new Vector3(x * f, y * f, z);
	}
	
	static Vector3 mid(Vector3 max, Vector3 min){
		return new Vector3((max.x+min.x)/2, (max.y+min.y)/2, (max.z+min.z)/2);
	}
	
	/// <summary>
	/// Component-wise largest of four points; min below gives the smallest.
	/// </summary>
	static Vector3 max(Vector3 a, Vector3 b, Vector3 c, Vector3 d){
		float x = b.x > a.x ? b.x : a.x;
		if(c.x > x)
			x = c.x;
		if(d.x > x)
			x = d.x;
		
		float y = b.y > a.y ? b.y : a.y;
		if(c.y > y)
			y = c.y;
		if(d.y > y)
			y = d.y;
		
		float z = b.z > a.z ? b.z : a.z;
		if(c.z > z)
			z = c.z;
		if(d.z > z)
			z = d.z;
		
		return new Vector3(x, y, z);
	}
	
	static Vector3 min(Vector3 a, Vector3 b, Vector3 c, Vector3 d){
		float x = b.x < a.x ? b.x : a.x;
		if(c.x < x)
			x = c.x;
		if(d.x < x)
			x = d.x;
		
		float y = b.y < a.y ? b.y : a.y;
		if(c.y < y)
			y = c.y;
		if(d.y < y)
			y = d.y;
		
		float z = b.z < a.z ? b.z : a.z;
		if(c.z < z)
			z = c.z;
		if(d.z < z)
			z = d.z;
		
		return new Vector3(x, y, z);
	}
	
	/// <summary>
	/// Builds one hidden quad for grid cell delta, centred at pos. Its UVs cover that cell of the
	/// texture: for cell (3, 7) of 10, u runs 0.3 to 0.4 and v 0.7 to 0.8. All four corners share a
	/// random base depth between -2 and 5, plus their own jitter.
	/// </summary>
	public GameObject makePlane(Vector3 pos, Vector3 delta, bool useCollider, bool useAlpha, float numBlocX, float numBlocY, float planeSize, int idx, bool FourImages, GlobalEnums.enumDifficulty FourImagesDifficulty) {
	    GameObject planeObject = new GameObject("@@" + idx);
	    MeshFilter meshFilter = (MeshFilter) planeObject.AddComponent(typeof (MeshFilter));
	    MeshRenderer renderer = (MeshRenderer) planeObject.AddComponent(typeof (MeshRenderer));
		
		renderer.castShadows = false;
		renderer.receiveShadows = false;
		
		renderer.material = mat;
	    Mesh mesh = meshFilter.sharedMesh;
		
	    if (mesh == null) {
			meshFilter.mesh = new Mesh();
			mesh = meshFilter.sharedMesh;
	    }
	    var z = Random.Range(-2f, 5f);
	    var xOffset = delta.x/numBlocX;
	    var yOffset = delta.y/numBlocY;
	    var xBlocSize = planeSize/numBlocX;
	    var yBlocSize = planeSize/numBlocY;
	    var halfPlaneSize = (planeSize/2);
	    mesh.Clear();

		Vector3 bottomLeft = vt(pos.x-halfPlaneSize,pos.y-halfPlaneSize,z+randz(), transform.position);
		Vector3 bottomRight = vt(pos.x+halfPlaneSize,pos.y-halfPlaneSize,z+randz(), transform.position);
		Vector3 topRight = vt(pos.x+halfPlaneSize,pos.y+halfPlaneSize,z+randz(), transform.position);
		Vector3 topLeft = vt(pos.x-halfPlaneSize,pos.y+halfPlaneSize,z+randz(), transform.position);

		// offset is zero, so the vertices carry the final positions and the object itself sits at
		// the world origin.
		Vector3 offset = new Vector3();

		mesh.vertices = new Vector3[] {bottomLeft - offset, bottomRight - offset, topRight - offset, topLeft - offset};
		// Normals face -z, and the clockwise winding 2,1,0 / 0,3,2 makes the front face the one
		// seen when looking along +z.
		mesh.normals = new Vector3[] {new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1)};

		mesh.uv = new Vector2[] {new Vector2( xOffset, yOffset ), new Vector2( xOffset+xBlocSize, yOffset ), new Vector2( xOffset+xBlocSize, yOffset+yBlocSize ), new Vector2( xOffset, yOffset+yBlocSize ) };
		mesh.triangles = new int[] {2, 1, 0, 0, 3, 2};
	    mesh.RecalculateBounds();
	    mesh.Optimize();

	    if (useCollider) {
	      MeshCollider collider = (MeshCollider) planeObject.AddComponent(typeof (MeshCollider));
	      collider.sharedMesh = mesh;
	    }
		
		// Four-image mode groups by region. Easy puts every piece in container. Normal sends the
		// left five columns to container and the right five to container2. Hard splits into
		// quadrants by column half and row half, across container to container4.
		if(FourImages)
		{
			switch(FourImagesDifficulty)
			{
			case GlobalEnums.enumDifficulty.Easy:
				planeObject.transform.parent = container.transform;
				break;
			case GlobalEnums.enumDifficulty.Normal:
				if((idx%10) < 5 && idx < 50 )
				{
					planeObject.transform.parent = container.transform;
				}
				else if((idx%10) < 5)
				{
					planeObject.transform.parent = container2.transform;
				}
				else if(idx < 50)
				{
					planeObject.transform.parent = container.transform;
				}
				else
				{
					planeObject.transform.parent = container2.transform;
				}
				break;
			case GlobalEnums.enumDifficulty.Hard:
				if(idx%10 < 5 && idx < 50)
				{
					planeObject.transform.parent = container.transform;
				}
				else if(idx%10 < 5 && idx >= 50)
				{
					planeObject.transform.parent = container2.transform;
				}
				else if(idx%10 >= 5 && idx < 50)
				{
					planeObject.transform.parent = container3.transform;
				}
				else if(idx%10 >= 5 && idx >= 50)
				{
					planeObject.transform.parent = container4.transform;
				}
				break;
			}
		}
		else
		{
			// Otherwise the pieces are dealt round-robin: with DifficultyLevel 2, even indices go
			// to container and odd ones to container2. Only remainders 0 to 5 have a container, so
			// a level above 6 leaves some pieces unparented.
			switch(idx%DifficultyLevel)
			{
			case 0:
				planeObject.transform.parent = container.transform;
				break;
			case 1:
				planeObject.transform.parent = container2.transform;
				break;
			case 2:
				planeObject.transform.parent = container3.transform;
				break;
			case 3:
				planeObject.transform.parent = container4.transform;
				break;
			case 4:
				planeObject.transform.parent = container5.transform;
				break;
			case 5:
				planeObject.transform.parent = container6.transform;
				break;
			}
		}
		
	    planeObject.transform.position = offset;
		
		// Every piece starts inactive.
		planeObject.SetActiveRecursively(false);
		
	    return planeObject;
	}
}
