/*
 * Wraps one sprite so it draws either as a quad in a shared sprite-sheet batch during play or as a
 * standalone four-vertex preview mesh in the editor. Init caches the UV settings (mirrored when
 * reversed) and calls CreateSprite. In play mode CreateSprite registers a sprite with the sheet
 * manager picked by sheetNumber; in the editor it builds the preview mesh. The color, alpha,
 * frame, offset and direction setters skip work when the value matches the last one applied, then
 * write to whichever target exists. Update wraps the frame index and keeps facing in sync; enable,
 * disable and destroy show, hide and remove the batched sprite.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteInstance : MonoBehaviour {

	/// <summary>
	/// Columns (x) and rows (y) of frames; their integer product is the frame count used for
	/// wrapping in Update.
	/// </summary>
	public Vector2 frameGrid = new Vector2(1,1);
	
	public int sheetNumber;
	
	/// <summary>
	/// Set at the end of CreateSprite; Update does nothing until then.
	/// </summary>
	public bool init;
	
	/// <summary>
	/// Last position and scale pushed to the manager, so UpdateTransform can skip unchanged frames.
	/// </summary>
	private Vector3 thisScale;
	private Vector3 previousScale;
	private Vector3 thisPos;
	private Vector3 previousPos;
	
	//ShadowSprite
	[HideInInspector]
	public Vector3 terrainPosition;
	/// <summary>
	/// Ground orientation read by the shadow script; defaults to world up, with world right as its
	/// cross vector.
	/// </summary>
	[HideInInspector]
	public Vector3 terrainNormal = Vector3.up;
	[HideInInspector]
	public Vector3 terrainNormalCross = Vector3.right;
	
	public Vector2 planeSize;
	public Vector3 offset;
	
	public enum Plane{xy, xz, yz};
	public Plane planeOrientation = Plane.xy;
	
	/// <summary>
	/// Size of one frame in UV space; lowerLeftUV is the UV corner of the bottom-left frame of the
	/// grid.
	/// </summary>
	public Vector2 UvDimensions = new Vector2 (1,1);
	public bool reverseSprite;
	private bool previousReverse;
	public Vector2 lowerLeftUV;
	/// <summary>
	/// Working copies of the UV values, with x negated and shifted when reversed; used for the
	/// editor UVs and the manager's uvDimensions.
	/// </summary>
	private Vector2 _UvDimensions;
	private Vector2 _lowerLeftUV;
	public float bleedCrop;
	public int currentFrame;
	/// <summary>
	/// Starts at -1 so the first SetFrame always writes UVs, since no real frame equals it.
	/// </summary>
	private int previousFrame = -1;
	
	public Color colorTint = new Color(1,1,1,1);
	private Color previousColor;
	
	public bool autoTransformUpdate;
	public bool autoInit;
	public bool autoFrame;
	/// <summary>
	/// Selects TransformBillboarded rather than Transform in UpdateTransform.
	/// </summary>
	public bool alwaysFaceCamera;
	/// <summary>
	/// Applied once in CreateSprite; if both flags are set, the sprite ends at the back because
	/// MoveToBack runs last.
	/// </summary>
	public bool sendToFront;
	public bool sendToBack;
	
	[HideInInspector]
	public SpriteController spriteManager;
	[HideInInspector]
	public GameObject thisObj;
	Transform thisTrans;
	[HideInInspector]
	public Sprite thisSprite;
	
	public bool showInEditor;
	MeshRenderer editorMeshRenderer;
	MeshFilter editorMeshFilter;
	Mesh editorMesh;
	public Material editorMaterial;
	Vector3[] editorVertices;
	Vector2[] editorUVs;
	Color[] editorColors;
	
	[Button(typeof(SpriteInstance), "Init")]
	public bool updateEditorPreview;
	
	
	void Awake () {
		
		// In the editor Init always runs so the preview appears; in play mode something else must
		// call Init unless autoInit is set.
		if(autoInit || Application.isPlaying == false){
			Init ();
		}
		
	}
	
	/// <summary>
	/// Can be called again to rebuild; in the editor spriteManager is left unset, so manager calls
	/// elsewhere are skipped by their null checks.
	/// </summary>
	public void Init(){
		
		thisObj = gameObject;
		thisTrans = transform;
		
		if(Application.isPlaying){
			spriteManager = SpriteManager.Instance.sheets[sheetNumber];
		}
		
		_UvDimensions = UvDimensions;
		_lowerLeftUV = lowerLeftUV;
		
		// Facing is flipped by negating the UV width and starting at the right edge, e.g. left
		// 0.25, width 0.25 gives start 0.5, width -0.25.
		if(reverseSprite){
			_UvDimensions.x = UvDimensions.x * -1f;
			_lowerLeftUV.x = lowerLeftUV.x + UvDimensions.x;
		}
		
		CreateSprite();
		
	}
	
	public void CreateSprite(){
		
		if(Application.isPlaying){
			
			// Uses the cached UVs, so a reversed sprite is created already mirrored.
			thisSprite = spriteManager.AddSprite(thisObj, planeSize.x, planeSize.y, new Vector2(_lowerLeftUV.x, _lowerLeftUV.y), new Vector2(_UvDimensions.x, _UvDimensions.y), offset, false, bleedCrop);
			thisSprite.SetColor (colorTint);
			
			if(planeOrientation == Plane.xy){
				SetSize(planeSize, "xy");
			}
			else if(planeOrientation == Plane.xz){
				SetSize(planeSize, "xz");
			}
			else if(planeOrientation == Plane.yz){
				SetSize(planeSize, "yz");
			}
			
			if(sendToFront){
				spriteManager.MoveToFront(thisSprite);
			}
			
			if(sendToBack){
				spriteManager.MoveToBack(thisSprite);
			}
			
			// A sprite created on an inactive object is hidden at once, since OnEnable will show
			// it later.
			if(!thisObj.activeInHierarchy){
				HideSprite();
			}
		}
		else if(showInEditor){
			
			// Existing components and mesh are reused, so calling Init repeatedly in the editor
			// does not stack components.
			editorMeshRenderer = thisObj.GetComponent<MeshRenderer>();
			if(editorMeshRenderer == null){
				editorMeshRenderer = thisObj.AddComponent<MeshRenderer>();
			}
			editorMeshRenderer.sharedMaterial = editorMaterial;
			
			editorMeshFilter = thisObj.GetComponent<MeshFilter>();
			if(editorMeshFilter == null){
				editorMeshFilter = thisObj.AddComponent<MeshFilter>();
			}
			
			editorMesh = editorMeshFilter.sharedMesh;
			if(editorMesh == null){
				editorMesh = new Mesh();
				editorMeshFilter.sharedMesh = editorMesh;
			}
			
			editorMeshRenderer.enabled = true;
			
			editorVertices = new Vector3[4];
			
			if(planeOrientation == Plane.xy){
				editorVertices[0] = new Vector3(-planeSize.x, planeSize.y, 0) / 2 + offset;
				editorVertices[1] = new Vector3(planeSize.x, planeSize.y, 0) / 2 + offset;
				editorVertices[2] = new Vector3(planeSize.x, -planeSize.y, 0) / 2 + offset;
				editorVertices[3] = new Vector3(-planeSize.x, -planeSize.y, 0) / 2 + offset;
			}
			else if(planeOrientation == Plane.yz){
				editorVertices[0] = new Vector3(0, planeSize.y, -planeSize.x) / 2 + offset;
				editorVertices[1] = new Vector3(0, planeSize.y, planeSize.x) / 2 + offset;
				editorVertices[2] = new Vector3(0, -planeSize.y, planeSize.x) / 2 + offset;
				editorVertices[3] = new Vector3(0, -planeSize.y, -planeSize.x) / 2 + offset;
			}
			
			editorUVs = new Vector2[4];
			
			// Corners go top-left, top-right, bottom-right, bottom-left, in the same order as the
			// vertices above.
			editorUVs[0] = _lowerLeftUV + (new Vector2(0.0f, _UvDimensions.y));
			editorUVs[1] = _lowerLeftUV + (new Vector2(_UvDimensions.x, _UvDimensions.y));
			editorUVs[2] = _lowerLeftUV + (new Vector2(_UvDimensions.x, 0.0f));
			editorUVs[3] = _lowerLeftUV;
			
			// Two triangles split the quad along the diagonal from vertex 1 to vertex 3.
			int[] tris = new int[6] 
			{0,1,3,
				1,2,3};
				
				editorColors = new Color[4];
				
				editorColors[0] = colorTint;
				editorColors[1] = colorTint;
				editorColors[2] = colorTint;
				editorColors[3] = colorTint;
				
				editorMesh.Clear();
				editorMesh.vertices = editorVertices;
				editorMesh.uv = editorUVs;
				editorMesh.colors = editorColors;
				editorMesh.triangles = tris;
		}
		
		//disable editor mesh
		if(Application.isPlaying || !showInEditor ){
			// In play mode, or with the preview off, any renderer left from a preview is disabled
			// so only the batched sprite shows.
			editorMeshRenderer = thisObj.GetComponent<MeshRenderer>();
			if(editorMeshRenderer != null){
				editorMeshRenderer.enabled = false;
			}
		}
		
		
		
		// Resetting previousFrame forces SetFrame to write UVs even when the frame number is
		// unchanged.
		previousFrame = -1;
		SetFrame(currentFrame);
		
		init = true;
	}
	
	
	void Update () {
		
		if(init){
			if(Application.isPlaying){
				if(autoTransformUpdate){
					UpdateTransform();
				}
			}
			
			// Runs every frame to catch edits to reverseSprite; it returns at once when facing is
			// unchanged.
			SetDirection(reverseSprite);
			
			// Wraps the frame index both ways, so stepping below 0 goes to the last cell and past
			// the last goes to 0, e.g. a 4x2 grid runs 0 to 7.
			if(currentFrame < 0){
				currentFrame = ((int)frameGrid.x * (int)frameGrid.y) - 1;
			}
			if (currentFrame >= ((int)frameGrid.x * (int)frameGrid.y)){
				currentFrame = 0;
			}
			
			// In play mode frames are pushed here only with autoFrame; otherwise callers must call
			// SetFrame themselves.
			if(autoFrame || (Application.isPlaying == false && showInEditor)){
				SetFrame(currentFrame);
			}
			
			if(Application.isPlaying == false && showInEditor){
				SetColor (colorTint);
			}
			
		}
	}
	
	/// <summary>
	/// Stores the size even when nothing is built yet, so a later CreateSprite uses it. The editor
	/// branch goes by planeOrientation, not by the plane string.
	/// </summary>
	public void SetSize(Vector2 newSize, string plane){
		
		planeSize = newSize;
		
		if(Application.isPlaying && thisSprite != null){
			
			// An unrecognized plane string makes no size call to the sprite.
			if(plane == "xy"){
				thisSprite.SetSizeXY (newSize.x, newSize.y);
			}
			else if(plane == "xz"){
				thisSprite.SetSizeXZ (newSize.x, newSize.y);
			}
			else if(plane == "yz"){
				thisSprite.SetSizeYZ (newSize.x, newSize.y);
			}
		}
		else if(Application.isPlaying == false && editorMesh != null){
			
			if(planeOrientation == Plane.xy){
				editorVertices[0] = new Vector3(-newSize.x, newSize.y, 0) / 2 + offset;
				editorVertices[1] = new Vector3(newSize.x, newSize.y, 0) / 2 + offset;
				editorVertices[2] = new Vector3(newSize.x, -newSize.y, 0) / 2 + offset;
				editorVertices[3] = new Vector3(-newSize.x, -newSize.y, 0) / 2 + offset;
			}
			else if(planeOrientation == Plane.yz){
				editorVertices[0] = new Vector3(0, newSize.y, -newSize.x) / 2 + offset;
				editorVertices[1] = new Vector3(0, newSize.y, newSize.x) / 2 + offset;
				editorVertices[2] = new Vector3(0, -newSize.y, newSize.x) / 2 + offset;
				editorVertices[3] = new Vector3(0, -newSize.y, -newSize.x) / 2 + offset;
			}
			
			editorMesh.vertices = editorVertices;
		}
		
	}
	
	public void SetColor(Color newColor){
		
		// Compared against the last applied color rather than colorTint, so inspector edits to
		// colorTint still reach the sprite or mesh.
		if(newColor != previousColor){
			colorTint = newColor;
			previousColor = newColor;
			if(Application.isPlaying && thisSprite != null){
				thisSprite.SetColor(newColor);
			}
			else if(Application.isPlaying == false && editorMesh != null){
				editorColors = new Color[4];
				
				editorColors[0] = colorTint;
				editorColors[1] = colorTint;
				editorColors[2] = colorTint;
				editorColors[3] = colorTint;
				
				editorMesh.colors = editorColors;
			}
		}
	}
	
	public void SetAlpha(float alpha){
		
		// Writes to thisSprite without a mode check, so this needs CreateSprite to have run in
		// play mode.
		if(alpha != colorTint.a){
			colorTint = new Color(colorTint.r, colorTint.g, colorTint.b, alpha);
			thisSprite.SetColor(colorTint);
		}
	}
	
	/// <summary>
	/// Frames count left to right from the top row, while UV rows count from the bottom; a zero
	/// grid means use frameGrid.
	/// </summary>
	public void SetFrame(int frame, Vector2 grid = default(Vector2)){
		
		if(frame != previousFrame){
			currentFrame = frame;
			
			// A zero grid lets callers omit the grid and fall back to frameGrid.
			grid = (grid == Vector2.zero) ? grid = frameGrid : grid;
			
			currentFrame = frame;
			// Float modulo gives the column, e.g. frame 5 in a 4-wide grid gives 1.
			float column = frame % grid.x;
			// For a 4x2 grid, frame 5 is column 1 and top-based row 1, so its UV row is 2 - 1 - 1
			// = 0, the bottom row.
			float uvRow = (grid.y - 1) - Mathf.Floor( frame / grid.x);
			// Dividing by the grid and then multiplying by UvDimensions times the grid cancels
			// out, leaving column and row counts in frame-size steps.
			Vector2 newFrame = new Vector2(column / grid.x, uvRow / grid.y);
			// UvDimensions is one frame's size, so a column steps by one frame width, e.g. column
			// 1 with width 0.25 moves 0.25 right.
			newFrame = new Vector2(lowerLeftUV.x + (newFrame.x * UvDimensions.x * grid.x), lowerLeftUV.y + (newFrame.y * UvDimensions.y * grid.y));
			
			if(reverseSprite){
				// Starts one frame width to the right, matching the reversed origin cached in Init
				// and SetDirection.
				newFrame.x += UvDimensions.x;
			}
			
			if(Application.isPlaying && thisSprite != null){
				// Only the origin moves in play mode; the sprite keeps the UV width it was given
				// at creation or by SetDirection.
				thisSprite.lowerLeftUV = newFrame;
			}
			else if(Application.isPlaying == false && showInEditor && editorMesh != null){
				// Uses the cached width, which is negative when reversed, so the preview mirrors
				// as well.
				editorUVs[0] = newFrame + (new Vector2(0.0f, _UvDimensions.y));
				editorUVs[1] = newFrame + (new Vector2(_UvDimensions.x, _UvDimensions.y));
				editorUVs[2] = newFrame + (new Vector2(_UvDimensions.x, 0.0f));
				editorUVs[3] = newFrame;
				
				editorMesh.uv = editorUVs;
			}
			
			previousFrame = frame;
		}
	}

	public void SetOffset(Vector2 newOffset){
		
		// Only x and y are compared, and assigning a Vector2 sets offset.z to 0.
		if(newOffset != (Vector2)offset){
			
			offset = newOffset;
			
			if(Application.isPlaying){
				// Re-sending the current size rebuilds the vertices around the new offset.
				thisSprite.offset = newOffset;
				if(planeOrientation == Plane.xy){
					thisSprite.SetSizeXY (planeSize.x, planeSize.y);
				}
				else if(planeOrientation == Plane.xz){
					thisSprite.SetSizeXZ (planeSize.x, planeSize.y);
				}
				else if(planeOrientation == Plane.yz){
					thisSprite.SetSizeYZ (planeSize.x, planeSize.y);
				}
				// The manager's LateUpdate is called directly so the new offset is pushed into the
				// batch this frame.
				spriteManager.LateUpdate();
				
				
			}
			else if(showInEditor){
				
				if(planeOrientation == Plane.xy){
					editorVertices[0] = new Vector3(-planeSize.x, planeSize.y, 0) / 2 + offset;
					editorVertices[1] = new Vector3(planeSize.x, planeSize.y, 0) / 2 + offset;
					editorVertices[2] = new Vector3(planeSize.x, -planeSize.y, 0) / 2 + offset;
					editorVertices[3] = new Vector3(-planeSize.x, -planeSize.y, 0) / 2 + offset;
				}
				else if(planeOrientation == Plane.yz){
					editorVertices[0] = new Vector3(0, planeSize.y, -planeSize.x) / 2 + offset;
					editorVertices[1] = new Vector3(0, planeSize.y, planeSize.x) / 2 + offset;
					editorVertices[2] = new Vector3(0, -planeSize.y, planeSize.x) / 2 + offset;
					editorVertices[3] = new Vector3(0, -planeSize.y, -planeSize.x) / 2 + offset;
				}
				
				editorMesh.vertices = editorVertices;
				
			}
			
			
		}
		
	}

	/// <summary>
	/// The cached UVs are rebuilt and previousFrame reset so the current frame is redrawn with the
	/// new facing.
	/// </summary>
	public void SetDirection(bool reverse){
		
		if(reverse != previousReverse){
			
			reverseSprite = reverse;
			previousReverse = reverse;
			
			
			if(reverse){
				_UvDimensions.x = UvDimensions.x * -1f;
				_lowerLeftUV.x = lowerLeftUV.x + UvDimensions.x;
			}
			else{
				_UvDimensions.x = UvDimensions.x;
				_lowerLeftUV.x = lowerLeftUV.x;
			}
			
			if(Application.isPlaying && thisSprite != null){
				// Both mirrored values go to the sprite; SetFrame below then moves lowerLeftUV to
				// the current frame's cell.
				thisSprite.uvDimensions = _UvDimensions;
				thisSprite.lowerLeftUV = _lowerLeftUV;
			}
			
			// Resetting previousFrame makes SetFrame redraw even though the frame number did not
			// change.
			previousFrame = -1;
			SetFrame(currentFrame);
			
		}
		
	}
	
	public void UpdateTransform(){
		
		if (Application.isPlaying && thisSprite != null){
			
			thisPos = thisTrans.position;
			thisScale = thisTrans.localScale;
			
			// Only position and scale are watched; a rotation alone does not retransform the
			// sprite.
			if(thisPos != previousPos || thisScale != previousScale){
				
				// Nothing is sent without a manager, but the new position and scale are still
				// recorded as applied.
				if(spriteManager != null){
					if(alwaysFaceCamera){
						spriteManager.TransformBillboarded(thisSprite);
					}
					else{
						spriteManager.Transform (thisSprite);
					}
				}
				
				previousPos = thisPos;
				previousScale = thisScale;
				
			}
		}
	}
	
	public void MoveToFront(){
		
		if(spriteManager != null && thisSprite != null){
			spriteManager.MoveToFront (thisSprite);
		}
		
	}
	
	public void MoveInFrontOf(SpriteInstance behindSprite){
		
		if(spriteManager != null && thisSprite != null){
			// behindSprite must be non-null; its batched sprite is the one this sprite is placed
			// in front of.
			spriteManager.MoveInfrontOf (thisSprite, behindSprite.thisSprite);
		}
		
	}
	
	void OnEnable(){
		
		// Only acts after Init has set spriteManager in play mode, showing a sprite that OnDisable
		// or CreateSprite hid.
		if( (spriteManager != null) && Application.isPlaying ){
			spriteManager.ShowSprite(thisSprite);
		}
		
	}
	
	/// <summary>
	/// Hiding rather than removing keeps the sprite's slot in the batch so OnEnable can show it
	/// again.
	/// </summary>
	void OnDisable(){
		
		HideSprite();

	}
	
	public void HideSprite(){
		
		if(spriteManager != null && Application.isPlaying){
			spriteManager.HideSprite(thisSprite);
		}
		
	}
	
	void OnDestroy(){
		
		if(spriteManager != null && Application.isPlaying){
			// Frees the sprite's slot in the batch, unlike HideSprite.
			spriteManager.RemoveSprite(thisSprite);
		}
		
	}
	
}
