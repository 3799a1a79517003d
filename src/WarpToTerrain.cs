/*
 * Bends a mesh, and optionally an EdgeCollider2D, to follow the terrain. Warp first moves the
 * object to the terrain height at its own x, then raises each vertex by the terrain curve at that
 * vertex's world x, relative to the new position. Init copies the reference mesh's vertices and
 * the collider's points as unwarped sources, and Warp rebuilds its outputs from those copies so
 * repeated warps do not add up. Warp calls Init whenever a cached piece is missing or mismatched,
 * and it runs on enable, on start or every frame depending on the flags.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(MeshFilter))]
[ExecuteInEditMode]
public class WarpToTerrain : MonoBehaviour {

	/// <summary>
	/// Source of the unwarped vertices; Warp re-runs Init whenever this is the same mesh as the one
	/// being written.
	/// </summary>
	public Mesh referenceMesh;
	public bool warpDepth;
	public bool orientToNormals;
	
	public bool warpCollider;
	
	public bool warpOnEnable;
	public bool warpEveryFrame;
	public bool checkEveryVert;
	
	public Vector3 offset;
	
	public float maxWarpDistance;
	
	bool maxReached;
	
	/// <summary>
	/// Vertices listed in a group move together by the terrain height at the group's local-space
	/// center, so the group keeps its shape instead of bending.
	/// </summary>
	[System.Serializable]
	public class VertexGroup{
		public Vector3 center;
		public List<int> vertices = new List<int>();
		
		public Color color;
		
		public float size;
	}
	
	public bool useVertexGroups;
	public VertexGroup[] vertexGroups;
	
	[Button(typeof(WarpToTerrain), "Warp")]
	public bool warp;
	
	[Button(typeof(WarpToTerrain), "ResetCollider")]
	public bool resetCollider;
	
	GameObject thisObj;
	Transform thisTrans;
	Mesh thisMesh;
	
	Vector3[] initialVertices;
	Vector3[] modifiedVertices;
	
	EdgeCollider2D edgeCollider;
	Vector2[] referenceColliderPoints;
	Vector2[] modifiedColliderPoints;
	
	void Start () {
		if(warpOnEnable && Application.isPlaying)
			Warp();
	}
	
	void OnEnable () {
		if(warpOnEnable && Application.isPlaying)
			Warp();
	}
	
	void Update () {
		if(warpEveryFrame)
			Warp();
	}
	
	void Init () {
		thisObj = gameObject;
		thisTrans = transform;
		
		MeshFilter mf = thisObj.GetComponent<MeshFilter>();
		
		// MeshFilter.mesh returns an instance owned by this object, so writing its vertices leaves
		// the shared mesh asset untouched.
		thisMesh = mf.mesh;
		
		thisMesh.name = referenceMesh.name + " Warped";
		
		initialVertices = new Vector3[referenceMesh.vertices.Length];
		modifiedVertices = new Vector3[referenceMesh.vertices.Length];
		
		for(int i = 0;i < referenceMesh.vertices.Length;i++){
			initialVertices[i] = referenceMesh.vertices[i];		
			modifiedVertices[i] = referenceMesh.vertices[i];	
		}
		
		if(warpCollider){
			// Without an EdgeCollider2D the warpCollider flag is switched off, so later warps skip
			// the collider.
			edgeCollider = collider2D as EdgeCollider2D;
			if(edgeCollider == null){
				warpCollider = false;
				return;
			}
			
			// Points already taken are kept: the collider's own points may be warped by now.
			if(referenceColliderPoints == null || referenceColliderPoints.Length != edgeCollider.points.Length){
				referenceColliderPoints = new Vector2[edgeCollider.points.Length];
				modifiedColliderPoints = new Vector2[edgeCollider.points.Length];
				
				for(int i = 0;i < edgeCollider.points.Length;i++){
					referenceColliderPoints[i] = edgeCollider.points[i];
					modifiedColliderPoints[i] = edgeCollider.points[i];
				}
			}
		}
	}
	
	public void Warp (){
		if(referenceMesh == null || thisMesh == null || referenceMesh == thisMesh || thisTrans == null || initialVertices == null || modifiedVertices == null || initialVertices.Length != modifiedVertices.Length || (warpCollider && (edgeCollider == null || referenceColliderPoints == null || modifiedColliderPoints == null || referenceColliderPoints.Length != modifiedColliderPoints.Length)))
			Init ();
		
		#region MOVE COLLIDER TO FIT TERRAIN
		Keypoint k = TerrainManager.GetKeypoint(thisTrans.position.x);
		
		// A zero-width keypoint means no terrain segment was found here, so nothing is moved.
		if(k.width == 0)
			return;

		Vector3 pos = thisTrans.position;
		
		// The curve is evaluated at the distance into the segment; at x 105 on a segment starting
		// at 100 with width 20, it is sampled 5 units into 20.
		pos.y = Utilities.EaseCurve(k.shape, k.startPoint.y, k.height, thisTrans.position.x - k.start, k.width);
		
		if(float.IsNaN(pos.y))
			return;
		
		thisTrans.position = pos;
		#endregion
		
		#region MOVE MESH TO FIT TERRAIN
		for(int v = 0;v < initialVertices.Length;v++){

			// Group vertices are skipped here and set in the group pass below.
			if(useVertexGroups){
				bool vertInGroup = false;
				for(int i = 0;i < vertexGroups.Length;i++){

					if(vertexGroups[i].vertices.Contains(v))
						vertInGroup = true;
				}
				
				if(vertInGroup)
					continue;
			}
			
			// Otherwise every vertex uses the keypoint found at the object's x, even where the
			// vertex lies over a neighbouring segment.
			if(checkEveryVert){
				Vector3 worldVertPosition = thisTrans.TransformPoint(initialVertices[v]);
				k = TerrainManager.GetKeypoint(worldVertPosition.x);
			}
			
			modifiedVertices[v] = initialVertices[v];
			
			// Vertices are local while the curve is in world space, so the object's y is
			// subtracted and the world x is used.
			modifiedVertices[v].y += Utilities.EaseCurve(k.shape, k.startPoint.y - thisTrans.position.y, k.height, thisTrans.TransformPoint (initialVertices[v]).x - k.start, k.width);

			// Finds the surface slope from two samples 0.01 apart and re-applies the vertex's
			// height along the perpendicular. On flat ground dir is (1,0,0), the cross product is
			// (0,-1,0), and subtracting height times it puts the vertex back height units above
			// the surface, the same as the plain warp.
			if(orientToNormals){
				Vector3 p1 = initialVertices[v];
				p1.y = Utilities.EaseCurve(k.shape, k.startPoint.y - thisTrans.position.y, k.height, thisTrans.TransformPoint (p1).x  - k.start, k.width);
				Vector3 p2 = initialVertices[v];
				p2.x -= 0.01f;
				p2.y = Utilities.EaseCurve(k.shape, k.startPoint.y - thisTrans.position.y, k.height, thisTrans.TransformPoint (p2).x - k.start, k.width);
				
				Vector3 dir = p1 - p2;
				dir.Normalize();
				
				Vector3 normal = Vector3.Cross(dir, Vector3.forward);
				float height = modifiedVertices[v].y - p1.y;
				modifiedVertices[v].y = p1.y;
				modifiedVertices[v] = modifiedVertices[v] - height*normal;
			}
			
			// Lowers vertices further the more negative their z is, using a curve plus a linear
			// slope term with MeshGenerator's depth settings.
			if(warpDepth){
				modifiedVertices[v].y -= (Utilities.EaseCurve(HillShape.CircIn, 0, Singleton<MeshGenerator>.Instance.curveDepth, -modifiedVertices[v].z, Singleton<MeshGenerator>.Instance.curveDepth) + -modifiedVertices[v].z * Singleton<MeshGenerator>.Instance.slopeAdjust);
			}
			
			modifiedVertices[v] += offset;
		}
		#endregion
		
		if(useVertexGroups){
			for(int i = 0;i < vertexGroups.Length;i++){
				if(checkEveryVert){
					Vector3 centerWorldPos = thisTrans.TransformPoint(vertexGroups[i].center);
					k = TerrainManager.GetKeypoint(centerWorldPos.x);
				}
				
				// One height per group, sampled at its center.
				float height = Utilities.EaseCurve(k.shape, k.startPoint.y - thisTrans.position.y, k.height,thisTrans.TransformPoint (vertexGroups[i].center).x - k.start, k.width);
				int vertCount = vertexGroups[i].vertices.Count;
				for(int v = 0;v < vertCount;v++){
					
					int vertexIndex = vertexGroups[i].vertices[v];
					
					modifiedVertices[vertexIndex] = initialVertices[vertexIndex];
					modifiedVertices[vertexIndex].y += height;
					
					// Pushed down by the group centre's depth, so the group stays on the mesh and keeps
					// its shape.
					if(warpDepth){
						modifiedVertices[vertexIndex].y -= (Utilities.EaseCurve(HillShape.CircIn, 0, Singleton<MeshGenerator>.Instance.curveDepth, -vertexGroups[i].center.z, Singleton<MeshGenerator>.Instance.curveDepth) + -vertexGroups[i].center.z * Singleton<MeshGenerator>.Instance.slopeAdjust);
					}
					
					modifiedVertices[vertexIndex] += offset;
					
				}
			}
		}
		
		#region MOVE COLLIDER PATH TO FIT MESH
		// Collider points are only raised by the terrain curve; normals and depth are not applied
		// to them.
		if(warpCollider){
			for(int i = 0;i < referenceColliderPoints.Length;i++){
				
				if(checkEveryVert){
					Vector3 transformedPoint = thisTrans.TransformPoint(referenceColliderPoints[i]);
					k = TerrainManager.GetKeypoint(transformedPoint.x);
				}
				
				modifiedColliderPoints[i] = referenceColliderPoints[i];
				
				modifiedColliderPoints[i].y += Utilities.EaseCurve(k.shape, k.startPoint.y - thisTrans.position.y, k.height, thisTrans.TransformPoint (referenceColliderPoints[i]).x - k.start, k.width);
				
				// The cast drops offset's z.
				modifiedColliderPoints[i] += (Vector2)offset;
			}	
		}
		#endregion
		
		thisMesh.vertices = modifiedVertices;
		
		if(warpCollider)
			edgeCollider.points = modifiedColliderPoints;
		
		thisMesh.RecalculateBounds();
	}
	
	/// <summary>
	/// Flattens every reference point to the mesh's current top in local space and shows them on
	/// the collider at once; the next Warp then bends this flat line along the terrain.
	/// </summary>
	public void ResetCollider (){
		Init ();
		
		if(referenceColliderPoints == null)
			return;
		
		for(int i = 0;i < referenceColliderPoints.Length;i++){
			referenceColliderPoints[i].y = thisMesh.bounds.max.y;
		}
		
		edgeCollider.points = referenceColliderPoints;
	}
}
