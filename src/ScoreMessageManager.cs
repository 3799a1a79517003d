/*
 * Pools score message labels and animates three kinds of message. Chain messages stack down the
 * right side with a running total beneath them, single messages slide in and float up while
 * fading, and event messages rise in the centre. SpawnMessage reuses the first inactive pooled
 * instance; when every instance is active the message is dropped, because the pool never grows
 * after Start. Each chain message raises activeMessageCount, which sets row offsets and the
 * total's position, until CollapseList animates the chain away and resets the count. Finished
 * tweens call MessageComplete, which deactivates the object and returns it to the pool.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ScoreMessageManager : Singleton<ScoreMessageManager> {

	public AnimationCurve						singleMessageAnimationCurve;
	
	public GameObject							ScoreMessagePrefab;															// The message prefab to instantiate
	
	/// <summary>
	/// Alpha that every message fades up to.
	/// </summary>
	public float								messageAlpha = 0.5f;
	public float								totalAlpha = 0.8f;
	/// <summary>
	/// Seconds for the total to slide out or fade. It is also divided to set the stagger when a
	/// successful chain collapses.
	/// </summary>
	public float								chainTotalHideSpeed = 1f;
	/// <summary>
	/// Seconds for a chain message's elastic slide-in. Half of this is used for its fade and for
	/// the total's width and move tweens.
	/// </summary>
	public float								messageInSpeed = 0.4f;
	public float								messageInSpeedSingle = 1.5f;
	public float								messageInSpeedEvent = 5;
	
	public Transform							poolParentRight;
	public Transform							poolParentCenter;
	
	public UIElement							chainTotal;																	// Object that displays total
	public GameObject							chainTotalLine;
	public GameObject							chainTotalText;
	
	public int									fontSmall = 30;
	public int									fontBig = 40;
	/// <summary>
	/// Vertical distance in local units between chain rows and between single messages.
	/// </summary>
	public int									lineSpacing = 27;
	
	public int									initialPoolSize = 20;														// How large to make the initial pool
	private int									poolSize;																	// Number of messages currently in the pool
	private List<ScoreMessage>					messageInstances = new List<ScoreMessage>();								// Pool of instantiated message objects
		
	// vars
	int											activeMessageCount;
	/// <summary>
	/// The most recently spawned single message, cleared when that message completes.
	/// </summary>
	public Transform							lastGeneratedMessageTrans;
	
	
	/* =========================================== SETUP =========================================== */
	
	void Start() {
		CreateMessagePool();
		Init();
	}
	
	void OnLevelWasLoaded(int level) {
		Init();
	}
	
	void Init() {
		// clear all active messages
		for (int count = messageInstances.Count, i = 0; i < count; i++) {
			messageInstances[i].gameObject.SetActive(false);
		}
		activeMessageCount = 0;
		
		// A 0.01-second tween to alpha 0 hides the total almost at once.
		TweenAlphaScore(chainTotalText, 0.01f, 0.0f);
		TweenAlphaScore(chainTotalLine, 0.01f, 0.0f);
	}
	
	/* ========================================= FUNCTIONS ========================================= */
	
	// Create pool of message objects to spawn when called in gameplay
	void CreateMessagePool() {
		for (int i = 0; i < initialPoolSize; i++) {
			InstantiateMessage();		
		}
	}
	
	// Shows a message using the first free instance in the pool
	public void SpawnMessage(string text, int score, bool isSingle = false, bool isEvent = false) {
		if (!gameObject.activeSelf) {
			return;
		}
		
		int count = messageInstances.Count;
		bool hasPlacedMessage = false;
		
		for (int i = 0; i < count; i++) {
			// Once one free instance is used, hasPlacedMessage makes the rest of the loop do
			// nothing.
			if (!messageInstances[i].gameObject.activeSelf && !hasPlacedMessage) {
				hasPlacedMessage = true;
				
				messageInstances[i].thisTrans.localRotation = Quaternion.identity;
				
				// set active and position
				messageInstances[i].thisObj.SetActive(true);
				
				if (isEvent) {
					messageInstances[i].type = ScoreMessage.Type.Single;
					messageInstances[i].label.fontSize = fontBig;
					messageInstances[i].label.alignment = NGUIText.Alignment.Center;
					// The score argument has no placeholder, so event messages show only their
					// text.
					messageInstances[i].label.text = string.Format("{0}", text, score);
					AnimateMessageInCenter(messageInstances[i]);
				} else {
					if (isSingle) {
						messageInstances[i].type = ScoreMessage.Type.Single;
						messageInstances[i].label.fontSize = fontSmall;
						messageInstances[i].label.alignment = NGUIText.Alignment.Right;
						messageInstances[i].label.text = string.Format("{0} +{1}", text, score);
						AnimateMessageInSingle(messageInstances[i]);
					} else {
						messageInstances[i].type = ScoreMessage.Type.Chain;
						messageInstances[i].label.fontSize = fontSmall;
						messageInstances[i].label.alignment = NGUIText.Alignment.Right;
						// Only the first chain message lacks the "+ " prefix, which gives rows
						// like "Flip", "+ Spin".
						messageInstances[i].label.text = string.Format("{0}{1}", activeMessageCount > 0 ? "+ " : string.Empty, text);
						AnimateMessageIn(messageInstances[i]);
						// The count rises after AnimateMessageIn has placed the row, so the first
						// message sits at row 0 and the second at -lineSpacing.
						activeMessageCount++;
					
						// This runs after the increment, so the total moves one row below the
						// newest message.
						UpdateChainTotal(true);
					}
				}
			}
		}
	}
	
	// Instantiate a new instance of the message prefab and set its position
	GameObject InstantiateMessage() {
		GameObject newMessage = Instantiate( ScoreMessagePrefab, Vector3.zero, Quaternion.identity ) as GameObject;
		newMessage.transform.parent = poolParentRight.transform;
		newMessage.transform.localRotation = Quaternion.identity;
		newMessage.transform.localScale = Vector3.one;
		
		// Give the instance a normal name "Message_4" rather than "Message_4(Clone)"
		newMessage.name = "Message_" + poolSize;
		
		// Add the instance to the pool
		messageInstances.Add(newMessage.GetComponent<ScoreMessage>());
		poolSize++;
		
		// Set to inactive
		newMessage.SetActive(false);
		// The position is reset after reparenting so every new instance starts at its parent's
		// origin.
		newMessage.transform.localPosition = Vector3.zero;
		
		return newMessage;
	}
	
	// === ANIMATIONS ===
	
	// Animation for chain messages
	void AnimateMessageIn(ScoreMessage newMessage) {
		newMessage.thisTrans.parent = poolParentRight;
		newMessage.label.pivot = UIWidget.Pivot.BottomRight;
				
		// Reset save off alpha to defined
		TweenAlphaScore(newMessage.thisObj, 0.0f, 0.0f);
		// The zero-length tween first sets alpha to 0, and the second fades it up over half of
		// messageInSpeed.
		TweenAlphaScore(newMessage.thisObj, messageInSpeed/2, messageAlpha);
			
		// some initial values and objects to tween
		newMessage.thisTrans.localPosition = Vector3.up * (-lineSpacing * activeMessageCount) - Vector3.right * 40;
		LeanTween.moveLocal(newMessage.thisObj, newMessage.thisTrans.localPosition + Vector3.right * 40, messageInSpeed)
			.setEase(LeanTweenType.easeOutElastic);
		
		// update chain total with new width		
		if (activeMessageCount == 0){
			// On the first message of a chain, the total's sprite is set to zero width so it grows
			// out to the label width.
			chainTotal.sprite.width = 0;
		}
				
		TweenWidth.Begin(chainTotal.sprite, messageInSpeed/2, newMessage.label.width).method = UITweener.Method.EaseInOut;	
		
	}
	
	// Animation for Singles
	void AnimateMessageInSingle(ScoreMessage newMessage) {
		newMessage.thisTrans.parent = poolParentRight;
		newMessage.label.pivot = UIWidget.Pivot.BottomRight;
		
		// Find what the next lowest position should be
		float position = 0;
		// Finds the lowest active message. Chain messages count 100 units lower so singles clear
		// the stack and the total. Example: with nothing active and the total at y 15, min(0, -85)
		// minus 27 gives -112.
		for (int i = 0; i < messageInstances.Count; i++) {
			if (messageInstances[i].thisObj.activeSelf) {
				float yAdd = messageInstances[i].type == ScoreMessage.Type.Chain ? 100 : 0;
				position = Mathf.Min(position, messageInstances[i].thisTrans.localPosition.y - yAdd);
			}
		}
		position = Mathf.Min(position, chainTotal.trans.localPosition.y - 100f);
		position -= lineSpacing;
		
		newMessage.thisTrans.localPosition = Vector3.up * position + Vector3.right * 40;
		
		lastGeneratedMessageTrans = newMessage.thisTrans;
		
		LTDescr ltDescr;
		// The x tween settles elastically in half the time, while the y tween rises 100 units
		// linearly over the full time, and its completion frees the message.
		ltDescr = LeanTween.moveLocalX(newMessage.thisObj, 0, messageInSpeedSingle/2);
		ltDescr.setEase(LeanTweenType.easeOutElastic);
		ltDescr = LeanTween.moveLocalY(newMessage.thisObj, position + 100, messageInSpeedSingle);
		ltDescr.setEase(LeanTweenType.linear);
		ltDescr.setOnComplete(MessageComplete);
		ltDescr.setOnCompleteParam(newMessage.thisObj);

		TweenAlpha.Begin(newMessage.thisObj, 0.0f, 0.0f);
		TweenAlpha twA = TweenAlpha.Begin(newMessage.thisObj, messageInSpeedSingle, messageAlpha);
		// This tween uses scaled time, and its fade follows singleMessageAnimationCurve.
		twA.ignoreTimeScale = false;
		twA.animationCurve = singleMessageAnimationCurve;
	}
	
	// Animation for Events
	void AnimateMessageInCenter(ScoreMessage newMessage) {
		newMessage.thisTrans.parent = poolParentCenter;
		newMessage.label.pivot = UIWidget.Pivot.Center;
		// Event messages start 100 units above the centre parent and rise to 200 over
		// messageInSpeedEvent.
		newMessage.thisTrans.localPosition = Vector3.up * 100;
		
		LTDescr ltDescr;
		ltDescr = LeanTween.moveLocalY(newMessage.thisObj, 200, messageInSpeedEvent);
		ltDescr.setEase(LeanTweenType.linear);
		ltDescr.setOnComplete(MessageComplete);
		ltDescr.setOnCompleteParam(newMessage.thisObj);
		
		TweenAlpha.Begin(newMessage.thisObj, 0.0f, 0.0f);
		TweenAlpha twA = TweenAlpha.Begin(newMessage.thisObj, messageInSpeedEvent, messageAlpha);
		twA.ignoreTimeScale = false;
		twA.animationCurve = singleMessageAnimationCurve;
	}
	
	// === MAIN LIST COLLAPSE FUNCTIONS ===


	public void CollapseList(bool success = true) {
		// The total only slides out when the chain succeeded; on failure it fades.
		HideTotal(success);
		StartCoroutine(AnimateListCollapse(success));
		// StartCoroutine runs the coroutine up to its first yield before this reset, so only the
		// first collapsed message sees the old count.
		activeMessageCount = 0;
	}
	
	// Animate all the outstanding messages into the total
	IEnumerator AnimateListCollapse(bool chainWasSuccessful = true) {		
		int count = messageInstances.Count;
		// Walks the pool backwards, handling only active chain messages.
		for (int i = count-1; i >= 0; i--) {
			if (messageInstances[i].thisObj.activeSelf && messageInstances[i].type == ScoreMessage.Type.Chain) {
				GameObject msgObj = messageInstances[i].thisObj;
				Transform msgTrans = messageInstances[i].thisTrans;
				
				// Cancelling the running tweens stops the slide-in from fighting the collapse
				// tween.
				LeanTween.cancel(msgObj);
				
				// through in to the total
				if (chainWasSuccessful) {
					// Example: with chainTotalHideSpeed 1 and 4 messages, the first delay is 1/12
					// s, and later ones are 1/8 s because the count is then 0. Each fade and slide
					// lasts four delays.
					float animateDelay = chainTotalHideSpeed / (activeMessageCount + 8);
					TweenAlphaScore(msgObj, animateDelay*4, 0.0f);
					LeanTween.moveLocal(msgObj, msgTrans.localPosition + Vector3.right * 100, animateDelay*4)
						.setOnComplete(MessageComplete).setOnCompleteParam(msgObj)
						.setEase(LeanTweenType.easeInQuad);
					
					// wait before next step
					float wait = Time.time + animateDelay;
					// Yields every frame until the delay passes, which staggers the messages one
					// after another.
					while (Time.time < wait) {
						// do nothing
						yield return 0;
					}
				// chain failed, messages fall over
				} else {
					TweenAlphaScore(msgObj, 0.5f, 0.0f);
					messageInstances[i].label.pivot = UIWidget.Pivot.Center;
					LeanTween.moveLocal(msgObj, msgTrans.localPosition - Vector3.up * 150, 0.5f)
						.setOnComplete(MessageComplete).setOnCompleteParam(msgObj)
						.setEase(LeanTweenType.easeInQuad);
					
					// On failure each message falls 150 units and tilts by a random angle from -40
					// to 40 degrees.
					LeanTween.rotateZ(msgObj, UnityEngine.Random.Range(-40f, 40f), 0.5f)
						.setEase(LeanTweenType.easeInQuad);
					
					// wait before next step
					float wait = Time.time + 0.04f;
					while (Time.time < wait) {
						// do nothing
						yield return 0;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The object arrives boxed through setOnCompleteParam. Deactivating it is what makes
	/// SpawnMessage treat it as free again.
	/// </summary>
	void MessageComplete(object msgObj) {
		GameObject obj = msgObj as GameObject;
		obj.SetActive(false);
		
		if (obj.transform == lastGeneratedMessageTrans) {
			lastGeneratedMessageTrans = null;
		}
	}
	
	// ANIMATION of total

	// Hide the total
	public void HideTotal(bool withSlide = false) {
		TweenAlphaScore(chainTotalLine, chainTotalHideSpeed/5, 0.0f);
		
		// hide total with a slide out
		if (withSlide) {
			LeanTween.cancel(chainTotal.obj);
			// Shows the final score with the multiplier treated as at least 1: 250 points with
			// multiplier 0 gives 250, and with multiplier 3 gives 750.
			chainTotal.label.text = (ScoreManager.Instance.currentTrickPoints * Mathf.Max(ScoreManager.Instance.currentChainMultiplier, 1)).ToString();
			// The total slides up to y 80.
			LeanTween.moveLocal(chainTotal.obj, Vector3.up * 80, chainTotalHideSpeed);
			
			TweenAlphaScore(chainTotalText, chainTotalHideSpeed, 0.0f);
		} else {
			TweenAlphaScore(chainTotalText, chainTotalHideSpeed/5, 0.0f);
		}
	}
	
	// Called after a message to show new points added
	public void UpdateChainTotal(bool withMove = true) {

		// update total display
		TweenAlphaScore(chainTotalText, 0.0f, totalAlpha);
		TweenAlphaScore(chainTotalLine, 0.0f, totalAlpha/2);
		
		// With 120 points and multiplier 3 the total reads "120 x 3". A multiplier of 1 or less
		// shows just "120".
		chainTotal.label.text = string.Format("{0}{1}{2}", ScoreManager.Instance.currentTrickPoints.ToString(), ScoreManager.Instance.currentChainMultiplier > 1 ? " x " : string.Empty, ScoreManager.Instance.currentChainMultiplier > 1 ? ScoreManager.Instance.currentChainMultiplier.ToString() : string.Empty);
		
		// move total down if chain messages visible
		if (withMove) {
			LeanTween.cancel(chainTotal.obj);
			
			// The total snaps to one row above its target and eases down. With 2 messages and
			// spacing 27, it moves from y -12 to -39.
			chainTotal.trans.localPosition = Vector3.up * (-lineSpacing * (activeMessageCount-1) + 15);
			LeanTween.moveLocal(chainTotal.obj, Vector3.up * (-lineSpacing * (activeMessageCount) + 15), messageInSpeed/2)
				.setEase(LeanTweenType.easeOutQuad);
		}
	}
	
	void TweenAlphaScore(GameObject obj, float duration, float alpha) {
		// ignoreTimeScale is false, so these fades follow Time.timeScale.
		TweenAlpha.Begin(obj, duration, alpha).ignoreTimeScale = false;
	}
}
