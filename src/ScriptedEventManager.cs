/*
 * Plays a timed cutscene from a list of events. In play mode with scriptedEventsActive, Awake and
 * Start put the game into capture state with a set clock, hemisphere and weather. Each Update then
 * fires every event whose delay plus eventStartDelay has passed, and Execute marks an event so it
 * fires once. Camera FOV and time scale are driven indirectly: value tweens started by events call
 * UpdateFov and UpdateTimeScale, which only store numbers, and LateUpdate applies them to the main
 * camera and to a TimeManager request made in Start.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ScriptedEventManager : Singleton<ScriptedEventManager> {
	
	public bool scriptedEventsActive;
	
	[Time] 
	public float startTime;
	
	public LightingManager.Hemisphere startHemisphere;
	
	public float clockSpeed;
	
	[Weather]
	public int startWeather;
	
	[Range(0.0f, 1.0f)]
	public float startWeatherStrength = 0.0f;
	
	/// <summary>
	/// Added to every event's delayTime, and the sum is compared with Time.time, so all times count
	/// from the start of play.
	/// </summary>
	public float eventStartDelay;
	
	/// <summary>
	/// Written by the FOV tween through UpdateFov and pushed onto the main camera every LateUpdate
	/// while events are active.
	/// </summary>
	float camFov;

	public float newTimeScale;

	[Button]
	public bool saveEvents;

	[Array(ArrayOption.DefaultDrawer)]
	public ScriptedEvent[] scriptedEvents;
	public CustomSequence scriptedEventSequence;
	
	public bool previewSequence;
	public bool previewEveryFrame;
	
	/// <summary>
	/// Latest event time, used only for the progress percentage in the log.
	/// </summary>
	float maxTime;

	TimeManager.TimeRequest timeRequest;
	
	[System.Serializable]
	[System.Xml.Serialization.XmlRootAttribute("ScriptedEvent")]
	public class ScriptedEvent{
		
		public string name;
		public bool executed;
		public float delayTime;
		
		/// <summary>
		/// The ShowIfEnum lists below refer to these members by position, for example 9 is MoveBird
		/// and 12 is BirdFlutter, so reordering or inserting members changes which fields the
		/// inspector shows.
		/// </summary>
		public enum Type{
			PlayerStart,
			PlayerJump,
			LlamaStart,
			ElderStart,
			WeatherChange,
			CameraTrack,
			LightningStrike,
			CameraPan,
			Record,
			MoveBird,
			SlowMotion,
			BirdReturn,
			BirdFlutter,
		}
		
		public Type type;
		
		
		//0 - PLAYER START
		[ShowIfEnum("type", new int[] { 0, 2, 3, 9})]
		public Vector3 startPosition;
		[ShowIfEnum("type", new int[] { 0, 2, 3})]
		public float startCustomSpeed;
		
		//2 & 3 - ENEMY START
		[ShowIfEnum("type", new int[] { 2, 3})]
		public bool spawnNew;
		
		[ShowIfEnumAndBool("type", new int[] { 2, 3}, "spawnNew", true)]
		public int spawnCount;
		
		//9 - Bird View
		[ShowIfEnum("type", new int[] { 9, 11, 12})]
		[XmlIgnore]
		public Birds bird;
		
		//11 - Bird Return
		[ShowIfEnum("type", new int[] { 11})]
		public float returnTime;
		
		//12 - Bird Flutter
		[ShowIfEnum("type", new int[] { 12})]
		public float flutterTimer;
		
		//0 - PLAYER START
		[ShowIfEnum("type", 0)]
		public Vector3 startVelocity;
		[ShowIfEnum("type", 0)]
		public float startRotation;
		[ShowIfEnum("type", 0)]
		public Player.PlayerState startState;
		[ShowIfEnum("type", 0)]
		public float scarfLength;
		[ShowIfEnum("type", 0)]
		public int boostLevel;

		//1 - PLAYER JUMP
		[ShowIfEnum("type", 1)]
		public float jumpHoldTime;
		
		//2 - LLAMA START
		[ShowIfEnum("type", 2)]
		public bool randomInit;
		
		[ShowIfEnum("type", 4)]
		public int newWeather;
		[ShowIfEnum("type", 4)]
		public float newStrength;
		[ShowIfEnum("type", 4)]
		public float changeSpeed;
		[ShowIfEnum("type", 4)]
		public bool allowLightning;
		
		[ShowIfEnum("type", 5)]
		public bool trackPlayer;
		[ShowIfEnum("type", 5)]
		public bool backgroundFollow;
		[ShowIfEnum("type", 5)]
		public Vector3 targetPosition;
	
		[ShowIfEnum("type", 5)]
		public Vector3 targetRotation;
		[ShowIfEnum("type", 5)]
		public float targetFov;
		[ShowIfEnum("type", new int[] { 5, 10})]
		public float animationTime;
		[ShowIfEnum("type", 5)]
		public float animationTimeX;
		[ShowIfEnum("type", 5)]
		public float animationTimeY;
		[ShowIfEnum("type", 5)]
		public float animationTimeRotationX;
		[ShowIfEnum("type", 5)]
		public float animationTimeRotationY;
		[ShowIfEnum("type", 5)]
		public LeanTweenType easeTypeX;
		[ShowIfEnum("type", 5)]
		public LeanTweenType easeTypeY;
		[ShowIfEnum("type", 5)]
		public LeanTweenType easeTypeRotateX;
		[ShowIfEnum("type", 5)]
		public LeanTweenType easeTypeRotateY;
		
		[ShowIfEnum("type", 8)]
		public bool record;
		
		[ShowIfEnum("type", 8)]
		public int frameRate = 30;
		[ShowIfEnum("type", 8)]
		public int recordAA = 8;
		[ShowIfEnum("type", 8)]
		public int sizeMultiplier = 1;
		
		[ShowIfEnum("type", 10)]
		public float targetTimeScale;
		
		[ShowIfEnum("type", 10)]
		public LeanTweenType timeEaseType;
		
		[XmlIgnore]
		public Llamas[] llamas;
		[XmlIgnore]
		public Elder[] elders;
		
		
		/// <summary>
		/// Applies the settings that belong to its type to the scene singletons. Setting executed
		/// first is what keeps Update from firing it again.
		/// </summary>
		public void Execute () {

			executed = true;
			
			switch(type){
			case Type.PlayerStart:
				Player player = Player.Instance;
				player.transform.position = startPosition;
				// startRotation is an angle in degrees about the z axis.
				player.thisTrans.rotation = Quaternion.AngleAxis(startRotation, Vector3.forward);
				player.rigidbody2D.velocity = startVelocity;
				player.snowboard.customPlayerSpeed = startCustomSpeed;
				player.currentPosition = startPosition;
				player.snowboard.ChangePlayerState(startState);
				player.snowboard.currentBoostLevel = boostLevel;
				break;
			case Type.PlayerJump:

				// ScriptedEvent is a plain class, so the coroutine has to run on the manager's
				// MonoBehaviour.
				Singleton<ScriptedEventManager>.Instance.StartCoroutine(Singleton<ScriptedEventManager>.Instance.Jump (jumpHoldTime));
				
				
				break;
			case Type.ElderStart:
				if(spawnNew){
				}
				else{
					// elders and llamas are not saved to XML and must be assigned in the
					// inspector; if they are not, these loops throw.
					for(int i = 0;i < elders.Length;i++){
						elders[i].gameObject.SetActive(true);
						elders[i].ChangeState(Elder.State.chasing);
						elders[i].elderSpeed = startCustomSpeed;
					}
				}
				break;
				
			case Type.LlamaStart:
				if(spawnNew){
				}
				else{
					for(int i = 0;i < llamas.Length;i++){
						llamas[i].gameObject.SetActive(true);
						llamas[i].ChangeState(Llamas.State.Spooked, true);
					}
				}
				break;
				
			case Type.WeatherChange:
				
				Singleton<LightingManager>.Instance.autoWeather = true;
				Singleton<LightingManager>.Instance.weatherLerpSpeed = changeSpeed;
				Singleton<LightingManager>.Instance.weatherTimer = 0;
				Singleton<LightingManager>.Instance.nextWeatherTime = 100000;
				Singleton<LightingManager>.Instance.currentWeatherIndex = newWeather;
				Singleton<LightingManager>.Instance.currentWeatherStrength = newStrength;
				// newWeather indexes weatherSystems directly, so it must be a valid index into
				// that array.
				Singleton<LightingManager>.Instance.weatherSystems[newWeather].hasLightningStorm = allowLightning;
				break;
			case Type.LightningStrike:
				Singleton<LightingManager>.Instance.LightningStrike();
				break;
				
			case Type.CameraTrack:

				// Both objects are looked up by name each time; if either is missing, Find returns
				// null and the next lines throw.
				Follow background = GameObject.Find("Background").GetComponent<Follow>();
				Transform trackingSphere = GameObject.Find ("Tracking Sphere").transform;
				
				background.enabled = backgroundFollow;
				
				// x and y position and rotation each get their own duration and ease, while the
				// FOV tween below uses animationTime with a linear ease.
				LeanTween.moveX(trackingSphere.gameObject, targetPosition.x, animationTimeX).setEase(easeTypeX);
				LeanTween.moveY(trackingSphere.gameObject, targetPosition.y, animationTimeY).setEase(easeTypeY);
				LeanTween.rotateX(Camera.main.gameObject, targetRotation.x, animationTimeRotationX).setEase(easeTypeRotateX);
				LeanTween.rotateY(Camera.main.gameObject, targetRotation.y, animationTimeRotationY).setEase(easeTypeRotateY);
				LeanTween.value(Singleton<ScriptedEventManager>.Instance.gameObject, "UpdateFov", Camera.main.fieldOfView, targetFov, animationTime, new object[]{"ease", LeanTweenType.linear});
				
				break;
			case Type.Record:
				
				// The recorder reads frame rate and antialiasing only in its OnEnable, so they are
				// written before enabling. If it is already enabled, only sizeMultiplier reaches
				// later captures.
				Singleton<ScreenshotMovie>.Instance.sizeMultiplier = sizeMultiplier;
				Singleton<ScreenshotMovie>.Instance.frameRate = frameRate;
				Singleton<ScreenshotMovie>.Instance.recordAA = recordAA;
				
				Singleton<ScreenshotMovie>.Instance.enabled = record;
				Singleton<ScreenshotMovie>.Instance.autoCapture = record;
				break;
				
			case Type.MoveBird:
				bird.transform.position = startPosition;

				bird.FlyHome();
				
				break;
				
			case Type.BirdReturn:
				
				break;
			case Type.BirdFlutter:
				
				
				break;
			case Type.SlowMotion:
				// Tweens from the current time scale; the value reaches the game only through
				// UpdateTimeScale and LateUpdate.
				LeanTween.value(Singleton<ScriptedEventManager>.Instance.gameObject, "UpdateTimeScale", Time.timeScale, targetTimeScale, animationTime, new object[]{"ease", timeEaseType});
				
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Awake runs before any Start in the scene, so these flags are set before the other managers
	/// start. camFov and newTimeScale take the current values so LateUpdate at first writes back
	/// unchanged settings.
	/// </summary>
	void Awake () {
		if(scriptedEventsActive && Application.isPlaying){
			
			Singleton<AudioManager>.Instance.musicStarted = true;
			Singleton<GameStateManager>.Instance.quickStart = true;
			
			
		}
		
		camFov = Camera.main.fieldOfView;
		newTimeScale = Time.timeScale;
	}
	
	void Start () {

		// Made in every mode, edit mode included.
		timeRequest = Singleton<TimeManager>.Instance.MakeRequest(this.gameObject);
		
		
		if(scriptedEventsActive && Application.isPlaying){

			// Parks the player far above the level until a PlayerStart event places it.
			Player.Instance.transform.position =  Vector3.up * 1000;
			
			Singleton<LightingManager>.Instance.hemisphere = startHemisphere;

			Singleton<LightingManager>.Instance.currentTime = startTime;
			Singleton<LightingManager>.Instance.clockSpeed = clockSpeed;
			
		
			Singleton<LightingManager>.Instance.autoWeather = false;
			
	
			// Weather 0 always gets full strength, startWeather gets startWeatherStrength and all
			// others 0. With three systems, startWeather 2 and strength 0.5, the strengths become
			// 1, 0 and 0.5. If startWeather is 0, the first branch wins and it stays at 1.
			for(int i = 0;i < Singleton<LightingManager>.Instance.weatherSystems.Length;i++){
				if(i == 0)
					Singleton<LightingManager>.Instance.weatherSystems[i].strength = 1;
				else if(i == startWeather)
					Singleton<LightingManager>.Instance.weatherSystems[i].strength = startWeatherStrength;
				else
					Singleton<LightingManager>.Instance.weatherSystems[i].strength = 0;
				
				Singleton<LightingManager>.Instance.weatherSystems[i].hasLightningStorm = false;
			}
			
			Singleton<GameStateManager>.Instance.Init();
			Singleton<GameStateManager>.Instance.ChangeGameState(GameState.TitleScreen);
			
			Singleton<GameStateManager>.Instance.ChangeGameState(GameState.Capture);
			
			Camera.main.GetComponent<CameraScript>().TrackPlayer(false);

			Singleton<GraphicsManager>.Instance.SetTextureResolution(GraphicsManager.ResolutionMode.UD);
			
			
			
		}
		
		// maxTime is the latest firing time; with delays 2 and 10 and eventStartDelay 3 it is 13.
		for(int i = 0;i < scriptedEvents.Length;i++){
			maxTime = Mathf.Max (maxTime, scriptedEvents[i].delayTime + eventStartDelay);
		}
	}
	
	void Update () {
		// Cleared first so the inspector button saves only once per press.
		if(saveEvents){
			saveEvents = false;
			Utilities.SerializeToXML<ScriptedEvent[]>(scriptedEvents);
		}
		
		if(scriptedEventsActive){
			
			if(!Application.isPlaying){
				if(previewSequence || previewEveryFrame)
					previewSequence = false;
			}
			
			if(Application.isPlaying){
				Singleton<LightingManager>.Instance.CalculateLighting(true);
				
				for(int i = 0;i < scriptedEvents.Length;i++){
					// Strict comparison, so an event at time 0 fires on the first frame with
					// Time.time above 0. Several events due at once fire in array order.
					if(!scriptedEvents[i].executed && Time.time > scriptedEvents[i].delayTime + eventStartDelay){
						scriptedEvents[i].Execute();
					}
				}
				
				Debug.Log("Scripted event progress: " + (int)Time.time + " - " + (int)((Time.time/maxTime)*100) + "%");
				
			}
			
			
			
		}
	}
	
	void LateUpdate (){
		if(scriptedEventsActive && Application.isPlaying){
			Camera.main.fieldOfView = camFov;
			timeRequest.scale = newTimeScale;
		}

	}
	
	void UpdateFov (float value){
		camFov = value;
	}
	
	void UpdateTimeScale (float value){
		newTimeScale = value;
	}
	
	/// <summary>
	/// Holds touchDetected on for time seconds of scaled game time, so a slow-motion tween
	/// stretches the jump hold in real time.
	/// </summary>
	IEnumerator Jump (float time){
		while(time > 0){
			Singleton<GUIManager>.Instance.touchDetected = true;
			time -= Time.deltaTime;
			yield return null;
		}
	}
}
