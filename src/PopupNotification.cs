using UnityEngine;

/// <summary>
/// Runs in the editor too, so the Show and Hide buttons can preview the note outside play mode;
/// Show then skips the tween and callbacks and sets full scale at once.
/// </summary>
[ExecuteInEditMode]
public class PopupNotification : MonoBehaviour
{
	[Button( typeof( PopupNotification ), "Show" )]
	public bool show;
	[Button( typeof( PopupNotification ), "Hide" )]
	public bool hide;
	
	/// <summary>
	/// Gates LateUpdate; it is set by Show and cleared only when the hide tween completes, so an
	/// instant Hide leaves it true.
	/// </summary>
	private bool shown;

	public GameObject obj;	// the main object that is controlled by this script
	public Settings settings;
	
	private TimeManager.TimeRequest timeRequest;

	[ReadOnly]
	public PopupTrigger tutorialEvent;
	[ReadOnly]
	public int nextStep;
	[ReadOnly]
	public DismissType dismissType;
	
	public UISprite box;			// background that fits to the text size
	public UILabel messageLabel;	// the label that shows the message
	public UISprite arrow;			// the arrow that points to the anchored object

	public UILabel dismissLabel;
	
	public Transform uiTextureTrans;	// the UITexture that contains the image
	public UITexture uiTexture;

	[System.Serializable]
	public class Settings
	{
		[Localize]
		public string message;
		[Localize]
		public string dismissText;

		public AnchorType anchorType;
		public UIAnchor.Side screenAnchorPosition;

		public bool followPlayer;
		public bool findByName;
		public string nameString;
		public Transform followObject;	// the object to anchor this notification to - can access various parameters for the object
		public AnchorEdge anchorEdge;	// on what side of the object this will appear

		public Vector3 offset;
		public Vector3 worldOffset;		// how much in Unity world distance to offset the notification. This allows the arrow to continue pointing at the object while the notification is a bit away
		public float distanceFromObject;	// the distance in pixels from the object

		public int width = 200;			// the width of the notification window
		public bool autoWidth;

		public bool objectMoves = true;	// whether or not the object should keep moving
		public bool snapToPixels = true;	// used to keep all labels within the screen without blur
		public bool fadeWithDistance = true;

		public Vector2 paddingOffset;			// distance in pixels between the front window edge and its contents
		public Vector2 screenPaddingOffset;	// distance in pixels that the notification must always remain from the edge of the screen

		// other modifiers
		public float showDelay;

		public bool autoDismiss;
		public float autoDismissTime;

		// dismiss buttons
		public bool tapToDismiss = true;
		public bool tapAnywhereToDismiss = true;
		
		public bool showImage;
		public Texture2D imageTexture;
		
		public bool slowsTime;
		
		public EventDelegate[] onShowDelegates;
	}

	/// <summary>
	/// Setting the message or dismiss text resizes the box on the next LateUpdate; a value that is
	/// not a localization key is shown as typed.
	/// </summary>
	public string message
	{
		set
		{
			messageLabel.text = Localization.Exists( value ) ? Localization.Get( value ) : value;
			settings.message = value;
			sizeNeedsUpdate = true;
		}
	}
	public string dismissText
	{
		set
		{
			dismissLabel.text = Localization.Exists( value ) ? Localization.Get( value ) : value;
			settings.dismissText = value;
			sizeNeedsUpdate = true;
		}
	}

	// hidden variables
	private bool sizeNeedsUpdate;
	private bool positionNeedsUpdate;

	// visual modifiers
	public float mAlpha;
	/// <summary>
	/// Effective alpha is mAlpha times the distance fade. Box and arrow are capped at maxAlpha and
	/// the dismiss label at half of it, so with both at 1 the box is 0.9 and the dismiss label
	/// 0.45.
	/// </summary>
	public float alpha
	{
		get { return mAlpha; }
		set
		{
			mAlpha = value;
			value *= mDistanceFade;
			box.alpha = value * maxAlpha;
			messageLabel.alpha = value;
			arrow.alpha = value * maxAlpha;
			dismissLabel.alpha = value * maxAlpha/2;
			uiTexture.alpha = value;
		}
	}

	public float mDistanceFade;
	/// <summary>
	/// Reapplies alpha so a change in distance fade shows at once without touching mAlpha.
	/// </summary>
	private float distanceFade
	{
		get
		{
			return mDistanceFade;
		}
		set
		{
			mDistanceFade = value;
			alpha = mAlpha;
		}
	}

	public float animationTime = 0.2f;
	public LeanTweenType tweenTypeShow = LeanTweenType.easeOutBack;
	public LeanTweenType tweenTypeHide = LeanTweenType.easeInBack;

	/// <summary>
	/// Time scale that Show eases to when settings.slowsTime is set; Hide eases the same request
	/// back to 1.
	/// </summary>
	public float timeScale = 0.003f;

	private float maxAlpha = 0.9f;
	private bool animating;
	private float autoDismissTimer;

	public bool disableIfHidden = true;

	public Vector2 _padding = new Vector2( 20, 20 );
	public Vector2 padding
	{
		get
		{
			return _padding + settings.paddingOffset;
		}
	}
	public Vector2 _screenPadding = new Vector2( 30, 30 );
	public Vector2 screenPadding
	{
		get
		{
			return _screenPadding + settings.screenPaddingOffset;
		}
	}

	public enum AnchorType { AnchorToScreen, AnchorToObject }
	public enum AnchorEdge {
		left,
		right,
		top,
		bottom
	}
	
	public enum DismissType {
		Nothing,
		SendClick,
		NextStep
	}

	void Awake()
	{
		arrowSize = arrow.width;

		dismissLabelObj = dismissLabel.gameObject;

		uiTextureObj = uiTexture.gameObject;

		mTrans = transform;
		boxTrans = box.transform;
		messageLabelTrans = messageLabel.transform;
		arrowTrans = arrow.transform;
		dismissLabelTrans = dismissLabel.transform;

		boxCollider = box.collider as BoxCollider;
	}

	private int arrowSize;
	private Vector3 previousPosition;

	private Transform mTrans;

	/// <summary>
	/// Work is done in LateUpdate so the followed object has already moved this frame before its
	/// screen position is read.
	/// </summary>
	void LateUpdate()
	{
		if ( !shown )
			return;

		// Must come before UpdateBoxSize, which caps the box width at twice allowedArea.x.
		allowedArea = halfScreenArea - screenPadding;

		if ( sizeNeedsUpdate )
		{
			UpdateBoxSize();
		}
		// A moving object is tracked only while time runs; a zero time scale freezes the note
		// unless a position update is pending from Show.
		if ( (Time.timeScale > 0 && settings.objectMoves) || positionNeedsUpdate )
		{
			Vector3 position = GetScreenPosition();

			Vector3 distOffset = settings.worldOffset + (Vector3)padding + (Vector3)screenPadding;
			Vector3 newPosition = position + distOffset;
			// The box is laid out only while visible and when the position changed;
			// previousPosition holds the offset sum, not the raw position, so a change in padding
			// also counts as movement.
			if ( distanceFade > 0 && newPosition != previousPosition )
			{
				// position the box
				PositionBoxElements( position );

				previousPosition = newPosition;
			}
		}

		// The tap-anywhere collider is sized to cover the whole screen around the box each frame.
		if ( settings.tapAnywhereToDismiss && settings.tapToDismiss )
		{
			// update the tap to dismiss collider size
			PositionCollider();
			boxCollider.enabled = true;
		}
		else if ( !settings.tapToDismiss )
		{
			boxCollider.enabled = false;
		}
		
		if ( settings.autoDismiss )
		{
			// Counts down by fixedDeltaTime once per rendered frame, so the delay in seconds
			// follows frame rate and ignores slowed time.
			autoDismissTimer -= Time.fixedDeltaTime;
			if ( autoDismissTimer <= 0 )
			{
				// dismiss the notification
				Hide();
			}
		}
	}

	/// <summary>
	/// Clears settings; Show needs new settings before it is called again.
	/// </summary>
	public void Reset()
	{
		settings = null;

		tutorialEvent = null;
		nextStep = 0;
		alpha = 1;
		distanceFade = 1;
		dismissType = DismissType.Nothing;

		disableIfHidden = true;
	}

	public void Show()
	{
		shown = true;
		if ( settings.slowsTime )
		{
			// The request is tied to obj; Hide clears that link while easing the scale back to 1.
			timeRequest = Singleton<TimeManager>.Instance.MakeRequest( obj );
			timeRequest.Lerp( Time.timeScale, timeScale, 20 );
		}

		// Half the UI screen size, used as the extent of a coordinate space centred on the screen.
		halfScreenArea = Singleton<GUIManager>.Instance.screenSizeUI / 2;
		if ( settings.snapToPixels )
			halfScreenArea = RoundVector( halfScreenArea );
		
		message = settings.message;
		dismissText = settings.dismissText;

		if ( settings.anchorType == AnchorType.AnchorToObject )
		{
			if ( settings.followPlayer )
			{
				settings.followObject = Singleton<Player>.Instance.transform;
			}
			else if ( settings.findByName )
			{
				// GameObject.Find returns null when no active object has that name, so .transform
				// throws then.
				settings.followObject = GameObject.Find( settings.nameString ).transform;
			}
			objectCamera = GetCamera();
		}

		// Forces one layout pass in LateUpdate even when the object does not move or time is
		// stopped.
		positionNeedsUpdate = true;
		if ( settings.autoDismiss )
		{
			autoDismissTimer = settings.autoDismissTime;
		}

		// animate the object
		if ( Application.isPlaying )
		{
			// perform callbacks
			if ( settings.onShowDelegates != null )
			{
				for ( int i = 0; i < settings.onShowDelegates.Length; i++ )
				{
					settings.onShowDelegates[ i ].Execute();
				}
			}
			
			animating = true;
			// Starts at zero scale so the note grows in after showDelay; estimated time keeps the
			// tween running while time is slowed.
			mTrans.localScale = Vector3.zero;
			// The false parameter tells AnimationComplete not to disable the object.
			LeanTween.scale( obj, Vector3.one, animationTime ).setUseEstimatedTime( true ).setEase( tweenTypeShow ).setDelay( settings.showDelay ).setOnComplete( AnimationComplete ).setOnCompleteParam( false );
		}
		else
		{
			// show at full scale
			mTrans.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Does nothing while time is stopped, and ignores repeat calls while a show or hide tween is
	/// running.
	/// </summary>
	public void Hide( bool animate = true )
	{
		if ( Time.timeScale == 0 )
			return;

		if ( !animating )
		{
			animating = true;
			if ( settings != null && settings.slowsTime && timeRequest != null )
			{
				timeRequest.Lerp( timeRequest.scale, 1, 10 );
				timeRequest.obj = null;
			}

			// The dismiss action fires as soon as hiding starts, not when the tween ends.
			if ( dismissType == DismissType.NextStep && tutorialEvent != null )
			{
				tutorialEvent.TriggerStep( nextStep );
			}
			else if ( dismissType == DismissType.SendClick )
			{
				Singleton<Player>.Instance.TouchDown();
			}

			if ( Application.isPlaying && animate )
			{
				LeanTween.scale( obj, Vector3.zero, animationTime ).setUseEstimatedTime( true ).setEase( tweenTypeHide ).setOnComplete( AnimationComplete ).setOnCompleteParam( true );
			}
			else
			{
				mTrans.localScale = Vector3.zero;
				obj.SetActive( false );
				// Reset clears settings, so nothing after this may read settings.
				Reset();
				animating = false;
			}
		}
	}

	/// <summary>
	/// The parameter is the bool passed through setOnCompleteParam: true after hiding, false after
	/// showing.
	/// </summary>
	private void AnimationComplete( object disable )
	{
		animating = false;
		if ( (bool)disable )
		{
			obj.SetActive( false );
			Reset();
			shown = false;
		}
	}
	
	private Camera objectCamera;
	/// <summary>
	/// Objects on layer 20 are projected with the UI camera; everything else with the main camera.
	/// </summary>
	private Camera GetCamera()
	{
		if ( settings.followObject != null && settings.followObject.gameObject.layer == 20 )
		{
			return UICamera.currentCamera;
		}
		return Camera.main;
	}
	
	/// <summary>
	/// Returns the anchor point in UI units relative to the screen centre. For example, on a 1280
	/// by 720 UI screen with scale factor 1, a world point at pixel (900, 500) becomes (260, 140)
	/// before settings.offset is added.
	/// </summary>
	private Vector3 GetScreenPosition()
	{
		Vector3 distOffset = Vector3.zero;

		if ( settings.anchorType == AnchorType.AnchorToObject )
		{
			// A missing target puts the note at the screen centre.
			if ( settings.followObject == null )
				return Vector3.zero;

			// determines the screen position of this object by position
			Vector3 objPosition = settings.followObject.position + settings.worldOffset;

			if ( objectCamera == null )
				objectCamera = GetCamera();
			
			distOffset = objectCamera.WorldToScreenPoint( objPosition );
			distOffset.z = 0;
			
			distOffset *= Singleton<GUIManager>.Instance.screenScaleFactor;
			distOffset -= (Vector3)halfScreenArea;
			
			distOffset += settings.offset;

			if ( settings.fadeWithDistance && objectCamera != UICamera.currentCamera && Application.isPlaying )
			{
				// how far off the edge the object is
				float outOffset = CameraScript.DistanceOutsideOfView( objPosition.x, false );
				
				// Fade falls linearly with how far the object is outside the view: at one
				// meshWidth outside the alpha reaches 0, at half of it the alpha is 0.5.
				distanceFade = 1f - outOffset / Singleton<TerrainManager>.Instance.meshWidth;
				
				if ( distanceFade <= 0 && disableIfHidden )
				{
					obj.SetActive( false );
				}
			}
			else
			{
				distanceFade = 1;
			}
		}
		else if ( settings.anchorType == AnchorType.AnchorToScreen )
		{
			// Center keeps a zero offset; a corner side sets both axes to the half screen size.
			if ( settings.screenAnchorPosition != UIAnchor.Side.Center )
			{
				if ( settings.screenAnchorPosition == UIAnchor.Side.Right || settings.screenAnchorPosition == UIAnchor.Side.TopRight
				    || settings.screenAnchorPosition == UIAnchor.Side.BottomRight )
				{
					distOffset.x = halfScreenArea.x;
				}
				else if ( settings.screenAnchorPosition == UIAnchor.Side.Top || settings.screenAnchorPosition == UIAnchor.Side.Center
				         || settings.screenAnchorPosition == UIAnchor.Side.Bottom )
				{
					distOffset.x = 0;
				}
				else
				{
					distOffset.x = -halfScreenArea.x;
				}
				
				if ( settings.screenAnchorPosition == UIAnchor.Side.Top || settings.screenAnchorPosition == UIAnchor.Side.TopRight
				    || settings.screenAnchorPosition == UIAnchor.Side.TopLeft )
				{
					distOffset.y = halfScreenArea.y;
				}
				else if ( settings.screenAnchorPosition == UIAnchor.Side.Left || settings.screenAnchorPosition == UIAnchor.Side.Center
				         || settings.screenAnchorPosition == UIAnchor.Side.Right )
				{
					distOffset.y = 0;
				}
				else
				{
					distOffset.y = -halfScreenArea.y;
				}
			}
		}
		
		if ( settings.snapToPixels )
		{
			distOffset = RoundVector( distOffset );
		}

		positionNeedsUpdate = false;
		return distOffset;
	}
	
	// update the size of the box and positions of the elements within it based on the text content and edge settings
	private void UpdateBoxSize()
	{
		if ( settings.anchorEdge == AnchorEdge.left )
		{
			box.rawPivot = UIWidget.Pivot.Left;
		}
		if ( settings.anchorEdge == AnchorEdge.right )
		{
			box.rawPivot = UIWidget.Pivot.Right;
		}
		if ( settings.anchorEdge == AnchorEdge.top )
		{
			box.rawPivot = UIWidget.Pivot.Top;
		}
		if ( settings.anchorEdge == AnchorEdge.bottom )
		{
			box.rawPivot = UIWidget.Pivot.Bottom;
		}
		
		// The clamp is written back into settings.width, so a shrunk width stays shrunk on later
		// shows.
		box.width = settings.width = Mathf.Min( settings.width, (int)allowedArea.x * 2 );
		if ( settings.showImage )
			box.width += uiTexture.width + (int)padding.x;
		messageLabel.width = settings.width - (int)padding.x * 2;
		messageLabel.MarkAsChanged();
		
		// The text height is read right after MarkAsChanged so the new width's wrapping is
		// included.
		float height = (int)( messageLabel.drawingDimensions.w - messageLabel.drawingDimensions.y );
		box.height = (int)height + (int)padding.y * 2;
		if ( dismissLabel.text.Length > 0 )
			box.height += (int)dismissLabel.localSize.y + (int)padding.y/2;
		if ( settings.showImage )
		{
			// With an image the box is at least as tall as the image plus top and bottom padding.
			if ( box.height <= uiTexture.height + (int)padding.y * 2 )
			{
				box.height = uiTexture.height + (int)padding.y * 2;
			}
		}

		// make sizes even numbers for pixel perfect sizing
		if ( box.height % 2 > 0 )
			box.height++;
		if ( box.width % 2 > 0 )
			box.width++;
		
		sizeNeedsUpdate = false;
	}

	private Vector2 halfScreenArea;
	private Vector2 allowedArea;
	/// <summary>
	/// Places the note, box, arrow and labels. The note is clamped to the screen, the box is pushed
	/// inside allowedArea, and the arrow is rotated, moved to a side or corner and faded so it
	/// still points at the target.
	/// </summary>
	private void PositionBoxElements( Vector3 newPosition )
	{
		Vector3 arrowDirection = Vector3.up;
		Vector3 arrowPerpendicular = Vector3.right;
		float degree = 90;
		float degreeAlternate = 0;
		float degreePerpendicular = -90;
		float degreePerpendicularAlternate = 180;

		Vector2 boxSize = box.localSize;

		// During a tween the arrow sits one pixel further out than the box edge.
		int arrowSpace = animating ? arrowSize + 1 : arrowSize;

		// first determine the base position
		if ( settings.anchorEdge == AnchorEdge.top )
		{
			arrowDirection = -Vector3.up;
			arrowPerpendicular = Vector3.right;
			degree = -90;
			degreeAlternate = 0;
			degreePerpendicular = 90;
			degreePerpendicularAlternate = 180;
		}
		else if ( settings.anchorEdge == AnchorEdge.left )
		{
			arrowDirection = Vector3.right;
			arrowPerpendicular = Vector3.up;
			degree = 0;
			degreeAlternate = 90;
			degreePerpendicular = 180;
			degreePerpendicularAlternate = -90;
		}
		else if ( settings.anchorEdge == AnchorEdge.right )
		{
			arrowDirection = -Vector3.right;
			arrowPerpendicular = Vector3.up;
			degree = 180;
			degreeAlternate = 90;
			degreePerpendicular = 0;
			degreePerpendicularAlternate = -90;
		}

		Vector3 newNotificationPosition = newPosition + arrowDirection * (int)settings.distanceFromObject;
		Vector3 newArrowPosition = arrowDirection * arrowSpace;
		Vector3 newBoxPosition = arrowDirection * arrowSize;

		Vector3 initialPosition = newNotificationPosition;

		Vector2 degreeOffset;
		if ( settings.anchorEdge == AnchorEdge.top || settings.anchorEdge == AnchorEdge.bottom )
		{
			degreeOffset = boxSize/2;
		}
		else
		{
			// For left and right edges the box sizes are swapped, so x and y below always mean
			// cross and main size along the arrow.
			degreeOffset = ( Vector2.right * boxSize.y + Vector2.up * boxSize.x )/2;
		}

		// offsets in the main axis (x-axis for bottom/top and y-axis for left/right)
		newNotificationPosition = RoundVector( newNotificationPosition );
		newBoxPosition = RoundVector( newBoxPosition );
		Vector3 offsetMain = Vector3.zero;
		if ( newNotificationPosition.x < -halfScreenArea.x )
		{
			offsetMain.x = newNotificationPosition.x + halfScreenArea.x;
		}
		else if ( newNotificationPosition.x > halfScreenArea.x )
		{
			offsetMain.x = newNotificationPosition.x - halfScreenArea.x;
		}
		
		if ( newNotificationPosition.y < -halfScreenArea.y )
		{
			offsetMain.y = newNotificationPosition.y + halfScreenArea.y;
		}
		else if ( newNotificationPosition.y > halfScreenArea.y )
		{
			offsetMain.y = newNotificationPosition.y - halfScreenArea.y;
		}

		// offsetMain is the overshoot past the half screen edge; taking it off keeps the anchor
		// point on screen.
		newNotificationPosition -= offsetMain;

		// determine the extents of the box
		Vector2 extentsMin = box.localCorners[ 0 ] + newNotificationPosition + newBoxPosition;
		Vector2 extentsMax = box.localCorners[ 2 ] + newNotificationPosition + newBoxPosition;
		Vector3 offsetEdge = Vector3.zero;
		
		// offsetEdge is how far the box overshoots the padded area; it moves the box only, so the
		// arrow can stay near the target.
		if ( extentsMin.x < -allowedArea.x )
		{
			offsetEdge.x = extentsMin.x + allowedArea.x;
		}
		else if ( extentsMax.x > allowedArea.x )
		{
			offsetEdge.x = extentsMax.x - allowedArea.x;
		}
		
		if ( extentsMin.y < -allowedArea.y )
		{
			offsetEdge.y = extentsMin.y + allowedArea.y;
		}
		else if ( extentsMax.y > allowedArea.y )
		{
			offsetEdge.y = extentsMax.y - allowedArea.y;
		}
		
		// offsets in the cross axis (y-axis for bottom/top and x-axis for left/right)
		newBoxPosition -= offsetEdge;

		float distance1;
		float distance2;
		float boxDistance;
		float mainAxis;
		float crossAxis;
		float axisMaxMin;
		float axisMax;
		float cornerLimit;

		if ( settings.anchorEdge == AnchorEdge.top || settings.anchorEdge == AnchorEdge.bottom )
		{
			// determine how far off the location info will be from the main axis
			newArrowPosition -= Vector3.up * offsetEdge.y;

			distance1 = Mathf.Abs( offsetEdge.x );
			distance2 = (int) ( boxSize.x / 2 );
			boxDistance = offsetEdge.x;

			mainAxis = Mathf.Abs( newBoxPosition.x );
			crossAxis = (int) ( boxSize.x/2 - arrowSpace * 1.5f );

			axisMaxMin = allowedArea.y;
			axisMax = initialPosition.y;

			cornerLimit = allowedArea.y - boxSize.y - arrowSpace;
		}
		else
		{
			// determine how far off the location info will be from the main axis
			newArrowPosition -= Vector3.right * offsetEdge.x;

			distance1 = Mathf.Abs( offsetEdge.y );
			distance2 = (int) ( boxSize.y/2 );
			boxDistance = offsetEdge.y;

			mainAxis = Mathf.Abs( newBoxPosition.y );
			crossAxis = (int) ( boxSize.y/2 - arrowSpace * 1.5f );

			axisMaxMin = allowedArea.x;
			axisMax = initialPosition.x;

			cornerLimit = allowedArea.x - boxSize.x - arrowSpace;
		}
		
		// determine the variance of the direction of the arrow based on the cross axis positioning
		int inverted = 0;
		if ( settings.anchorEdge == AnchorEdge.top || settings.anchorEdge == AnchorEdge.right )
		{
			inverted = 1;
		}
		else
		{
			inverted = -1;
		}
		
		float arrowOpacity = 1;
		// determines positioning of the arrow in the corner
		if ( distance1 <= distance2 )
		{
			arrowTrans.localRotation = Quaternion.AngleAxis( degreePerpendicular, Vector3.forward );
			
			// fade arrow as it goes past the box
			if ( mainAxis > crossAxis )
			{
				// Fades over one arrow length once the box has slid past the arrow's room.
				arrowOpacity = 1 - (mainAxis - crossAxis) / arrowSpace;
				arrowOpacity = Mathf.Clamp( arrowOpacity, 0, 1 );
			}

			// move the arrow if one side is cut off
			if ( axisMax * inverted * (-1) > axisMaxMin )
			{
				// point the arrow along the main axis
				arrowTrans.localRotation = Quaternion.AngleAxis( degree, Vector3.forward );
				
				// move arrow
				newArrowPosition += arrowDirection * degreeOffset.y * 2;
				
				// fade arrow opacity
				float diff = axisMax * inverted * (-1) - axisMaxMin;
				// Scales with the overshoot: at 100 units past the edge the factor is 0.7, and it
				// reaches 1 near 143 units.
				arrowOpacity *= diff * 0.007f;
			}
			else if ( axisMax * inverted * (-1) > cornerLimit )
			{
				// make the arrow disappear if the entire length of the box is in the corner
				arrowTrans.localRotation = Quaternion.AngleAxis( degreePerpendicular, Vector3.forward );
				
				float diff =  axisMax * inverted * (-1) - cornerLimit;
				// Fades to zero about 33 units into the corner band.
				arrowOpacity *= 1 - diff * 0.03f;
			}
		}
		else // the box element is distance 2 from the edge of the screen - show normal arrow positioning
		{
			// use the perpendicular axis to define where the arrow will be on the side of the box
			if ( boxDistance < 0 )
			{
				arrowTrans.localRotation = Quaternion.AngleAxis( degreePerpendicularAlternate, Vector3.forward );
				newArrowPosition = newBoxPosition - arrowPerpendicular * degreeOffset.x + arrowDirection * degreeOffset.y;
			}
			else
			{
				arrowTrans.localRotation = Quaternion.AngleAxis( degreeAlternate, Vector3.forward );
				newArrowPosition = newBoxPosition + arrowPerpendicular * degreeOffset.x + arrowDirection * degreeOffset.y;
			}

			// Opacity grows with the push beyond half the box, reaching full at 50 units.
			arrowOpacity = Mathf.Abs( boxDistance ) - degreeOffset.x;

			arrowOpacity *= 0.02f;
		}

		arrowOpacity = Mathf.Clamp( arrowOpacity, 0, 1 );
		// The arrow is hidden by scale, not by alpha, so it keeps the shared alpha.
		arrowTrans.localScale = Vector3.one * arrowOpacity;
		
		// updates the position of the label
		messageLabelTrans.localPosition = box.localCorners[ 1 ] + newBoxPosition - Vector3.up * padding.y +  Vector3.right * padding.x;

		if ( dismissLabel.text.Length > 0 )
		{
			dismissLabelObj.SetActive( true );
			// Integer casts keep the dismiss label on whole pixels.
			dismissLabelTrans.localPosition = messageLabel.localCorners[ 0 ] + messageLabelTrans.localPosition + Vector3.right * (int)(messageLabel.width/2) - Vector3.up * ( (int)dismissLabel.localSize.y + padding.y/2f );
		}
		else
		{
			dismissLabelObj.SetActive( false );
		}

		if ( settings.showImage )
		{
			uiTextureObj.SetActive( true );
			uiTextureTrans.localPosition = box.localCorners[ 1 ] + newBoxPosition - (Vector3)padding;
			messageLabel.alignment = NGUIText.Alignment.Left;
			dismissLabel.alignment = NGUIText.Alignment.Left;

			// With an image the text moves right past it and is left-aligned; the dismiss label
			// then sits under the message.
			messageLabelTrans.localPosition += Vector3.right * ( uiTexture.width + padding.x );
			dismissLabel.pivot = UIWidget.Pivot.TopLeft;
			dismissLabelTrans.localPosition = messageLabelTrans.localPosition - Vector3.up * ( messageLabel.height + padding.y/2f );
		}
		else
		{
			uiTextureObj.SetActive( false );
			dismissLabel.pivot = UIWidget.Pivot.Bottom;
			messageLabel.alignment = NGUIText.Alignment.Center;
			dismissLabel.alignment = NGUIText.Alignment.Center;
		}
		
		mTrans.localPosition = newNotificationPosition;
		arrowTrans.localPosition = newArrowPosition;
		boxTrans.localPosition = newBoxPosition;
	}

	private Transform boxTrans;
	private Transform messageLabelTrans;
	private Transform arrowTrans;

	// dismiss label
	private GameObject dismissLabelObj;
	private Transform dismissLabelTrans;
	
	// texture
	private GameObject uiTextureObj;

	private BoxCollider boxCollider;
	
	private void PositionCollider()
	{
		// The collider is offset opposite to the box and note, so its centre stays on screen
		// centre, and it is 2.1 times the half screen size so it covers the whole screen with a
		// margin.
		PositionCollider( -( boxTrans.localPosition + mTrans.localPosition ), halfScreenArea*2.1f );
	}
	
	private void PositionCollider( Vector2 center, Vector2 size )
	{
		boxCollider.center = center;
		boxCollider.size = size;
	}
	
	/// <summary>
	/// Truncates toward zero, so -2.7 becomes -2 and not -3.
	/// </summary>
	private Vector3 RoundVector( Vector3 input )
	{
		input.x = (int) input.x;
		input.y = (int) input.y;
		input.z = (int) input.z;
		return input;
	}
}
