/*
 * Animates one group of UI targets from its parent animation's 0 to 1 progress. Each flag set in
 * type selects a channel: Position and Scale write to transforms, Opacity writes to panels and
 * widgets, Value writes to labels, and Color writes to widgets. For each target index,
 * CalculateValue turns the progress into that item's own 0 to 1 value. That mapping applies the
 * transitionStartTime/transitionEndTime window, the optional pingPong fold, and a per-item
 * stagger, and most channels then ease the result with easeType. The first Position update caches
 * a UIRect per transform, so anchored NGUI rects are moved through NGUIMath.MoveRect instead of
 * having localPosition set.
 */
using UnityEngine;

[System.Serializable]
public class GuiAnimationComponent {
		
		// === ENUM ===
	
	[System.Flags]
	public enum Type {
		/// <summary>
		/// Single-bit values, so one component can combine several channels, for example Position |
		/// Opacity.
		/// </summary>
		Position		= (1 << 0),
		Scale			= (1 << 1),
		Opacity			= (1 << 2),
		Value			= (1 << 3),
		Color			= (1 << 4),
	}
	
		// attributes
	public string								name;
	public bool									active = true;
	[Range(0, 1)]
	public float								transitionStartTime = 0.0f;
	[Range(0, 1)]
	public float								transitionEndTime = 1.0f;
	[Range(0, 1)]
	public float								transitionDuration = 1.0f;
	public LeanTweenType						easeType = LeanTweenType.linear;
								
	[Mask]
	public GuiAnimationComponent.Type			type;															// type of animation
	/// <summary>
	/// When set, an item whose staggered value is 0 or below is skipped and left as it is, instead
	/// of being written to its start state.
	/// </summary>
	public bool									preventUpdatesBefore;
	/// <summary>
	/// When set, an item whose staggered value is 1 or above is skipped instead of being written to
	/// its end state.
	/// </summary>
	public bool									preventUpdatesAfter;
	public bool									pingPong;
	
		// position
		public MinMaxVector2						position;
		public bool									asFractionOfScreen;
		public Vector2								offset;
		public MinMaxVector2						offsetPerItem;

		// scale
		public MinMaxVector2						scale;
		
		// opacity
		public MinMaxFloat							opacity;
		
		// color
		public Color								startColor;
		public Color								endColor;

	public Transform[]							transforms;
	public UIPanel[]							panels;
	public UIWidget[]							widgets;

	public StatValueLabel[]						labels;
		
	private UIRect[]							rects;
	public bool									rectsSet;
	
	/// <summary>
	/// Builds rects parallel to transforms, holding one UIRect or null per entry. Since rectsSet
	/// then stays true, later changes to transforms are only picked up if rectsSet is cleared.
	/// </summary>
	private void CheckForRects()
	{
		rects = new UIRect[transforms.Length];
		for(int i = 0; i < transforms.Length; i++)
		{
			if(rects[i] == null)rects[i] = transforms[i].gameObject.GetComponent<UIRect>();
		}

		rectsSet = true;
	}
	
	public void Update(float value) {
		
		if (!active) {
			return;
		}
		
		// Position
		if ((type & GuiAnimationComponent.Type.Position) == GuiAnimationComponent.Type.Position) {	
			
			if(!rectsSet) CheckForRects();
			
			for (int i = 0; i < transforms.Length; i++) {
				if (transforms[i] == null) {
					continue;
				}
				
				// The before/after checks test the raw staggered value, and easing is applied only
				// afterwards.
				float val = CalculateValue(value, transforms.Length, i);
				if (preventUpdatesBefore && val <= 0) continue;
				if (preventUpdatesAfter && val >= 1) continue;
								
				val = Utilities.LeanTweenValue(easeType, 0, 1, val);
								
				Vector2 pos = position.Lerp(val);

				if (asFractionOfScreen) {
					// Here position is read as fractions of the UI screen size, so (0.5, 0) on a
					// 1024-wide UI gives x = 512.
					pos = Vector2.Scale(pos, GUIManager.Instance.screenSizeUI);	
				}

				// offsetPerItem is scaled by the index, so item 2 gets twice the offset of item 1
				// at the same eased value.
				pos += offset + offsetPerItem.Lerp(val) * i;

				if (rects == null || i >= rects.Length || rects[i] == null || !rects[i].isAnchored) {
					transforms[i].localPosition = pos;
				} else {
					// The target is turned into a delta from the current local position before it
					// goes to NGUIMath.MoveRect.
					pos -= (Vector2)transforms[i].localPosition;

					NGUIMath.MoveRect(rects[i], pos.x, pos.y);
				}
			}		
		}
		
		// Opacity
		if ((type & GuiAnimationComponent.Type.Opacity) == GuiAnimationComponent.Type.Opacity) {
			for (int i = 0; i < panels.Length; i++) {
				if (panels[i] == null) {
					continue;
				}
				
				float val = CalculateValue(value, panels.Length, i);
				if (preventUpdatesBefore && val <= 0) continue;
				if (preventUpdatesAfter && val >= 1) continue;
								
				panels[i].alpha = Utilities.LeanTweenValue(easeType,opacity.min,opacity.max, val);
			}

			// Unlike the panels, widgets get no before/after skip in the opacity pass.
			for (int i = 0; i < widgets.Length; i++) {
				if (widgets[i] == null) {
					continue;
				}
				
				float val = CalculateValue(value, widgets.Length, i);
				widgets[i].alpha = Utilities.LeanTweenValue(easeType,opacity.min,opacity.max, val);
			}
		}
		
		// Scale
		if ((type & GuiAnimationComponent.Type.Scale) == GuiAnimationComponent.Type.Scale) {
			for (int i = 0; i < transforms.Length; i++) {
				if (transforms[i] == null) {
					continue;
				}
				
				float val = CalculateValue(value, transforms.Length, i);
				if (preventUpdatesBefore && val <= 0) continue;
				if (preventUpdatesAfter && val >= 1) continue;
				
				val = Utilities.LeanTweenValue(easeType,0,1, val);
				
				transforms[i].localScale = scale.Lerp(val);
			}
		} 
				
		// values
		if ((type & GuiAnimationComponent.Type.Value) == GuiAnimationComponent.Type.Value) {
			for (int i = 0; i < labels.Length; i++) {
				if (labels[i] == null) {
					continue;
				}
				
				// value
				float val = CalculateValue(value, labels.Length, i);
				if (preventUpdatesBefore && val <= 0) continue;
				if (preventUpdatesAfter && val >= 1) continue;
				
				// ease stuff
				val = Utilities.LeanTweenValue(easeType, 0, 1, val);
								
				// The label receives the eased value as its scale and then rebuilds its text.
				labels[i].scale = val;
				labels[i].UpdateLabels();
			}
		} 
		
		// color
		if ((type & GuiAnimationComponent.Type.Color) == GuiAnimationComponent.Type.Color) {
			for (int i = 0; i < widgets.Length; i++) {
				if (widgets[i] == null) {
					continue;
				}
				
				float val = CalculateValue(value, widgets.Length, i);
				if (preventUpdatesBefore && val <= 0) continue;
				if (preventUpdatesAfter && val >= 1) continue;
				
				val = Utilities.LeanTweenValue(easeType,0,1, val);
				
				widgets[i].color = Color.Lerp(startColor, endColor, val);
			}
		}
	}
	
	/// <summary>
	/// Here i is the item count and j is the item index. The stride is (1 - transitionDuration) /
	/// (count - 1), so the last item ends exactly at 1. For example, with 3 items and
	/// transitionDuration 0.5 the stride is 0.25, and item 1 runs from 0.25 to 0.75. A windowed
	/// value of 0.5 then gives (0.5 - 0.25) / 0.5 = 0.5. With a single item the stride is 0, so
	/// that item starts at 0.
	/// </summary>
	public float CalculateValue(float value, float i, float j) {
		
		if (i > 1.0f) {
			i = (1.0f - transitionDuration) / (i - 1.0f);
		} else {
			i = 0.0f;
		}
		
		if (value <= transitionStartTime) {
			value = 0.0f;
		} else if (value > transitionStartTime && value <= transitionEndTime) {
			value = (value - transitionStartTime) / (transitionEndTime - transitionStartTime);
		} else {
			value = 1.0f;
		}
		
		// Ping-pong folds the value so it goes up and back down: 0.25 becomes 0.5, 0.5 becomes 1,
		// and 0.75 becomes 0.5.
		if (pingPong && value <= 0.5f)
		{
			value *= 2.0f;
		}
		else if (pingPong && value > 0.5f)
		{
			value = 1.0f - (value - 0.5f) * 2.0f;
		}
		
		float startTransition = i * j;
		float endTransition = startTransition + transitionDuration;
		
		if (value <= startTransition) {
			value = 0.0f;
		} else if (value > startTransition && value <= endTransition) {
			value = (value - startTransition) / transitionDuration;
		} else {
			value = 1.0f;
		}
		
		return value;
	}
	
}
