/*
 * Casts a flat shadow for a SpriteInstance by creating a child object with its own SpriteInstance
 * on another sheet, then bending its vertices onto the terrain through the sprite manager's
 * Transform. Init builds the shadow, either from Awake when shadows are enabled or lazily on the
 * first Update. It must run before Activate, which reads the transform and shadow object that Init
 * sets. Each frame, Update compares facing, frame, shadow settings and transform with their last
 * values, and reskews only when something changed or a lerped normal is still catching up.
 * GraphicsManager keeps each instance in its shadowScripts list from Awake until OnDestroy.
 */
using UnityEngine;

public class SpriteShadowFlat : MonoBehaviour {
	
	/// <summary>
	/// Sheet number given to the shadow's SpriteInstance in place of the source sprite's own.
	/// </summary>
	public int spriteSheetNumber = 2;
	public bool followRayHit;
	public bool followSprite;
	public bool getShadowInfoEveryFrame;
	
	private bool previousReverse;
	
	private bool init;
	private bool isActive;
	
	private float heightFromGround;
	/// <summary>
	/// World y captured at Init and at each activation; the fallback ground point in SkewSprite is
	/// measured from it.
	/// </summary>
	private float startHeight;
	
	private Vector3 currentPosition;
	private Vector3 previousPosition;
	
	private Quaternion currentRotation;
	private Quaternion previousRotation;
	
	[Range(0.0f, 2.0f)]
	public float lengthModifier = 1.0f;
	[Range(0.0f, 1.0f)]
	public float curveModifier = 1.0f;
	[Range(0.0f, 5.0f)]
	public float slopeModifier = 1.0f;
	
	public bool lerpNormal;
	public float lerpSpeed = 20.0f;
	
	private Vector3 terrainPosition;
	private Vector3 terrainNormal;
	private Vector3 terrainNormalCross;
	
	private float shadowLength;
	private float shadowDirection;
	
	private float shadowLengthPrev;
	private float shadowDirectionPrev;
	
	private int previousFrame;
	
	private float curveDepth;
	private float slopeAdjust;
	
	private GameObject thisObj;
	private Transform thisTrans;
	private SpriteInstance sprite;
	private GameObject shadowObj;
	private Transform shadowTrans;
	private SpriteInstance shadowSprite;
	
	private GraphicsManager graphicsManager;
	
	private bool hasChanged;
	
	//ShadowSprite - Intialize Script
	
	void Awake(){
		
		graphicsManager = Singleton<GraphicsManager>.Instance;
		
		// If shadows are off at this point, Update still builds the shadow on its first call.
		if(Singleton<GraphicsManager>.Instance.currentGraphicsSettings.enableShadows){
			Init();
		}
		graphicsManager.shadowScripts.Add(this);
		
		
		
		
	}
	
	void OnDestroy(){
		
		graphicsManager.shadowScripts.Remove(this);
		
	}
	
	void Activate(){
		
		startHeight = thisTrans.position.y;
		
		// Objects more than 2 units from z = 0 get no shadow; this is checked only on activation,
		// not every frame.
		if(thisTrans.position.z > 2f || thisTrans.position.z < -2f){
			shadowObj.SetActive(false);
		}
		else{
			shadowObj.SetActive(true);
		}
		isActive = true;
	}
	
	void OnDisable(){
		// Clearing isActive makes the next Update run Activate again, which re-reads startHeight
		// and repeats the z check.
		isActive = false;
		
		if(shadowObj != null){
			shadowObj.SetActive(false);
		}
		
	}
	
	//ShadowSprite - Create Shadow Sprite
	void Init(){
		
		
		thisObj = gameObject;
		thisTrans = transform;
		
		sprite = thisObj.GetComponent<SpriteInstance>();
		
		shadowObj = new GameObject(thisObj.name + "_Shadow");
		shadowObj.layer = 21;
		
		shadowTrans = shadowObj.transform;
		// Parenting keeps the shadow object moving with its owner; its vertices are then placed by
		// SkewSprite.
		shadowTrans.parent = thisTrans;
		shadowTrans.localPosition = Vector3.zero;
		
		shadowSprite = shadowObj.AddComponent<SpriteInstance>();
		
		previousReverse = sprite.reverseSprite;
		
		shadowSprite.reverseSprite = previousReverse;
		
		shadowSprite.planeSize = sprite.planeSize;
		shadowSprite.planeOrientation = sprite.planeOrientation;
		
		shadowSprite.frameGrid = sprite.frameGrid;
		
		shadowSprite.UvDimensions = sprite.UvDimensions;
		shadowSprite.lowerLeftUV = sprite.lowerLeftUV;
		
		shadowSprite.currentFrame = sprite.currentFrame;
		
		shadowSprite.sheetNumber = spriteSheetNumber;
		
		shadowSprite.Init();
		shadowSprite.SetFrame(sprite.currentFrame);

		startHeight = thisTrans.position.y;
		
		
		shadowTrans.rotation = thisTrans.rotation;
		
		init = true;
		
		// Both values are read only here, so later edits to the modifiers or to MeshGenerator's
		// values are not picked up.
		curveDepth = MeshGenerator.Instance.curveDepth * curveModifier;
		slopeAdjust = MeshGenerator.Instance.slopeAdjust * slopeModifier;
		
	}
	
	//ShadowSprite - Update
	void Update(){
		
		if(!init){
			Init();
		}
		
		if(!isActive){
			Activate();
		}
	
		// A shadow hidden by the z check skips all change tracking and skewing.
		if(shadowObj.activeSelf){
		
				if(sprite.reverseSprite != previousReverse){
					previousReverse = sprite.reverseSprite;
					shadowSprite.SetDirection(previousReverse);
					hasChanged = true;
				}
			
			//ShadowSprite - Update Parameters from Shadow Manager
			shadowLength = ShadowManager.Instance.shadowLength * lengthModifier;
			shadowDirection = ShadowManager.Instance.shadowDirection;
			
			if(shadowLength != shadowLengthPrev || shadowDirection != shadowDirectionPrev){
				hasChanged = true;
				shadowLengthPrev = shadowLength;
				shadowDirectionPrev = shadowDirection;
			}
			
			if(sprite.currentFrame != previousFrame){
				hasChanged = true;
				shadowSprite.SetFrame(sprite.currentFrame);
				previousFrame = sprite.currentFrame;
			}
			
			currentPosition = thisTrans.position;
			currentRotation = thisTrans.rotation;
			
			// Any move or turn changes where the shadow lands, so it forces a reskew.
			if(currentPosition != previousPosition || currentRotation != previousRotation){
				hasChanged = true;
				
				previousPosition = currentPosition;
				previousRotation = currentRotation;
			}
			
			// A lerping normal goes on skewing until it reaches the sprite's.
			if(hasChanged || (lerpNormal && terrainNormal != sprite.terrainNormal)){
				SkewSprite();
			}
			
		}
		
	}
	
	
	//ShadowSprite - Transform Shadow Sprite
	void SkewSprite(){
		
		//get parameters from ray hit
		if (followRayHit){
			terrainPosition = sprite.terrainPosition;
		}
		else if(followSprite){
			terrainPosition = thisTrans.position - (thisTrans.up * (sprite.planeSize.y / 2));
		}
		else{
			// The ground point is the sprite's bottom edge lowered by how far the object rose
			// since startHeight. With planeSize.y 2 and a rise of 0.5, it sits 1.5 below the
			// position along up.
			terrainPosition = thisTrans.position - (thisTrans.up * ( (sprite.planeSize.y / 2) + (thisTrans.position.y - startHeight)));
		}
		
		if(lerpNormal){
			// Frame-time lerp eases toward the sprite's normal; with lerpSpeed 20 at 60 fps, each
			// frame closes about a third of the gap.
			terrainNormal = Vector3.Lerp(terrainNormal, sprite.terrainNormal, Time.deltaTime * lerpSpeed);
			terrainNormalCross = Vector3.Lerp(terrainNormalCross, sprite.terrainNormalCross, Time.deltaTime * lerpSpeed);
		}
		else{
			terrainNormal = sprite.terrainNormal;
			terrainNormalCross = sprite.terrainNormalCross;
		}
		
		//transform vertices of shadow sprite
		shadowSprite.spriteManager.Transform(shadowSprite.thisSprite, ref terrainPosition, ref terrainNormal, ref terrainNormalCross, ref shadowLength, ref shadowDirection, ref curveDepth, ref slopeAdjust);
		
		// Cleared so the next Update reskews only on fresh changes.
		hasChanged = false;
		
	}
	
}
