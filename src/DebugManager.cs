/*
 * Draws an in-game debug overlay and a multi-page debug menu with Unity's immediate-mode GUI, and
 * reads and writes settings on many other game managers while the menu is open. Awake and each
 * OnGUI call work out a scale that maps the real screen onto a layout 900 units wide, so every
 * position and size below is in those virtual units. Update keeps a frame-rate figure that the
 * overlay shows. OnGUI draws the stats overlay and terrain selectors outside the Debug state, a
 * hidden corner button that enters the Debug state during gameplay, and, in the Debug state, one
 * page picked by currentPage. A text builder shared by the pages is filled only through the sb
 * property, and one scroll position is shared by every inner scroll view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public class DebugManager : Singleton<DebugManager>
{
    /// <summary>
    /// Scroll position of the outer scroll view that holds the current page body.
    /// </summary>
    private Vector2 scrollPos;
    /// <summary>
    /// Scroll position shared by every inner "Box" scroll view on every page, so views that appear
    /// on the same page scroll together.
    /// </summary>
    private Vector2 scrollPosCode;
    public GUISkin skin;

    /// <summary>
    /// One-based index of the page shown in the Debug state; OnGUI clamps it into 1..totalPages
    /// before it draws the header.
    /// </summary>
    public int currentPage;
    /// <summary>
    /// Upper bound for page navigation; it has to match the number of page blocks in OnGUI
    /// (fourteen), or some pages cannot be reached or the last pages stay empty.
    /// </summary>
    public int totalPages;
    /// <summary>
    /// Set inside the block of the page being drawn, but read by the header, which is drawn earlier
    /// in the same call, so the header shows the title from the previous OnGUI call.
    /// </summary>
    private string pageTitle;

    /// <summary>
    /// Width of the virtual layout. Example: a screen 1800 wide gives a scale of 2, so the layout
    /// is 900 units wide.
    /// </summary>
    public int originalWidth = 900;
    /// <summary>
    /// Uniform GUI scale, with x and y both equal to screen width divided by originalWidth and z
    /// set to 1; it becomes the GUI matrix in OnGUI.
    /// </summary>
    public Vector3 screenScale;
    /// <summary>
    /// Screen size in virtual units: the pixel size divided by screenScale. Example: 1800 by 1200
    /// pixels at scale 2 gives 900 by 600.
    /// </summary>
    public Vector2 screenSize;

    public bool showDebugMessages = true;

    /// <summary>
    /// Toggled by the "Detailed Log" checkbox on the cloud log page.
    /// </summary>
    private bool showDetailedCloudLog = false;

    #region Toggles
    public bool showDeviceFPS;
    public bool showPowerUps;
    public bool showKeypointList;
    public bool showTerrainSelectors;
    public bool disableGameOver;
    public bool debugTerrainZones;
    #endregion
    public GameState previousGameState;

    /// <summary>
    /// Which terrain-selector submenu is open; the main selector row sets all three from one click,
    /// so at most one is true.
    /// </summary>
    private bool sequenceDropDown;
    private bool terrainDropDown;
    private bool itemZoneDropDown;

    public GameObject slowDownButton;
    public GameObject clock;
    public BoostMeter boostMeter;

    /// <summary>
    /// Blur component of the object named "Main Camera", found again in Init after each level load;
    /// the Blur page reads and writes it directly.
    /// </summary>
    private Player playerScript;
    private Blur blurScript;
    #region FPS
    /// <summary>
    /// Last computed frame rate, rounded to a whole number; the stats overlay shows it.
    /// </summary>
    private float fps;
    /// <summary>
    /// Sum of per-frame rates taken during the current interval; it is divided by frames at the end
    /// of the interval.
    /// </summary>
    private float accum = 0.0f; // FPS accumulated over the interval
    private int frames = 0;     // Frames drawn over the interval
    private float timeleft;     // Left time for current interval
    private float updateInterval = 0.5f; // How often should the number be updated
    #endregion

    public GameObject hiddenDebugMenu;
    public GameObject[] debugMenuButtons;

	[Button( typeof( DebugManager ), "EnableDebugMenu" )]
	public bool enableDebugMenus;

	[Button( typeof( DebugManager ), "DisableDebugMenu" )]
	public bool disableDebugMenus;

	[Button( typeof( DebugManager ), "EnableHiddenDebugMenu" )]
	public bool enableHiddenDebugMenu;

	[Button( typeof( DebugManager ), "DisableHiddenDebugMenu" )]
	public bool disableHiddenDebugMenu;

	[Button( typeof( DebugManager ), "FlipCamera" )]
	public bool flipCamera;

    /// <summary>
    /// Shared text buffer for the cloud profiles table; that page clears it by setting Length to 0
    /// before it builds the table.
    /// </summary>
    public System.Text.StringBuilder _sb = new System.Text.StringBuilder ( );

    /// <summary>
    /// Assigning to sb appends to the buffer and does not replace it, so each "sb = x" line adds x
    /// to the end; reading sb returns the whole text built so far.
    /// </summary>
    public string sb {
        get {
            return _sb.ToString ( );
        }
        set {
            _sb.Append ( value );
        }
    }

	/// <summary>
	/// Shows every object in debugMenuButtons.
	/// </summary>
	public void EnableDebugMenu ()
	{
		foreach (GameObject g in debugMenuButtons)
			g.SetActive ( true );
	}

	public void DisableDebugMenu ()
	{
		foreach (GameObject g in debugMenuButtons)
			g.SetActive ( false );
	}

	public void EnableHiddenDebugMenu ()
	{
		hiddenDebugMenu.SetActive ( true );
	}

	/// <summary>
	/// Hides the menu buttons as well as the hidden menu object, so both end up inactive.
	/// </summary>
	public void DisableHiddenDebugMenu ()
	{
		foreach (GameObject g in debugMenuButtons)
			g.SetActive ( false );

		hiddenDebugMenu.SetActive ( false );
	}

    /// <summary>
    /// True while the main camera's projection is mirrored by FlipCamera.
    /// </summary>
    bool mirror;

	public void FlipCamera ()
	{
		// A scale of -1 on x in the projection matrix mirrors the image horizontally; applied again,
		// it undoes the mirror. The mirror flag records whether the image is mirrored.
		Matrix4x4 mat = Camera.main.projectionMatrix;
        mat *= Matrix4x4.Scale(new Vector3(-1, 1, 1));
		Camera.main.projectionMatrix = mat;
        mirror = !mirror;
	}

    /// <summary>
    /// Computes the scale and virtual size once at startup; OnGUI repeats the same steps on each
    /// call so that later changes in resolution or orientation are picked up.
    /// </summary>
    public void Awake()
    {
       
        #region Screen Scale
		screenSize.x = Screen.width;
		screenSize.y = Screen.height;

        screenScale.x = (screenSize.x / originalWidth);
        screenScale.y = screenScale.x;
        screenScale.z = 1;

        // Dividing by the scale turns pixel size into virtual units; the height is divided by the
        // width-based factor, so the virtual height varies with aspect ratio while the virtual
        // width stays at originalWidth.
        screenSize.x /= screenScale.x;
        screenSize.y /= screenScale.y;
        #endregion
    }

    /// <summary>
    /// Starts the first frame-rate interval at its full length, then looks up the camera blur.
    /// </summary>
    public void Start()
    {
        timeleft = updateInterval;
        Init();
    }

    /// <summary>
    /// Unity calls this after a new level loads; the camera object may have been replaced, so the
    /// blur reference is fetched again.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        Init();
    }

    /// <summary>
    /// Looks up the camera by name, so an object named "Main Camera" carrying a Blur component is
    /// required for the Blur page to work.
    /// </summary>
    void Init() {
        blurScript = GameObject.Find("Main Camera").GetComponent<Blur>();
    }

    void Update()
    {
        // The interval is counted down in scaled game time, because Time.deltaTime is already
        // multiplied by Time.timeScale.
        timeleft -= Time.deltaTime;
        // Time.deltaTime is scaled by timeScale, so timeScale / deltaTime equals one over the
        // unscaled frame time; the figure counts real rendered frames per second whatever the game
        // speed.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            // Average of the per-frame rates. Example: 30 frames of 1/60 s at timeScale 1 give
            // accum = 30 × 60 = 1800 and frames = 30, so fps = 60.
            fps = Mathf.Round(accum/frames);
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }

    void OnGUI()
    {
        #region Screen Scale
		// Recomputed on every GUI call, using the same steps as Awake.
		screenSize.x = Screen.width;
		screenSize.y = Screen.height;

        screenScale.x = (screenSize.x / originalWidth);
        screenScale.y = screenScale.x;
        screenScale.z = 1;

        screenSize.x /= screenScale.x;
        screenSize.y /= screenScale.y;
        #endregion

        // GUI.depth 0 sets this script's draw order against other OnGUI scripts.
        GUI.depth = 0;

		// All later GUI and GUILayout coordinates are multiplied by screenScale, so layouts
		// written for the 900-wide virtual screen fill the real screen.
		GUI.matrix = Matrix4x4.TRS ( Vector3.zero, Quaternion.identity, screenScale );

		GUI.skin = skin;

        GUI.contentColor = Color.white;

        // Usable virtual width minus 75, used as the reference width for split columns and, halved
        // in height, for the Game Center log view.
        Vector2 buttonSize = screenSize;
        buttonSize.x -= 75;

        // Outer vertical group covering the whole virtual screen; every branch below draws inside
        // it, and it is closed at the end of OnGUI.
        GUILayout.BeginVertical("EmptyBox" , GUILayout.Width(screenSize.x), GUILayout.Height(screenSize.y));

        // Stats overlay: device string and fps, the keypoint list, or both, joined into one label,
        // shown only outside the Debug state.
        if( showDeviceFPS || showKeypointList ) {
            if(GameStateManager.Instance.currentGameState != GameState.Debug) {
                string stats = string.Empty;
                if(showDeviceFPS) {
                    stats += Singleton<GraphicsManager>.Instance.deviceString + "\n";
                    stats += fps +" fps\n\n";
                }
                if(showKeypointList) {
                    stats += TerrainManager.keypoints.ToString();
                }
                GUILayout.Label(stats, "Debug Stats");
            }
     
        }

        #region terrain selectors
        // Terrain selector row: shows either the top-level choice grid or the one open submenu,
        // centred between flexible spaces.
        if(showTerrainSelectors && GameStateManager.Instance.currentGameState != GameState.Debug) {
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            // Each submenu builds its grid from the current arrays on every GUI call;
            // SelectionGrid returns -1 until a cell is clicked, because it starts at -1.
            if(sequenceDropDown) {
                int selection = -1;
                string[] contents = new string[TerrainManager.Instance.customSequences.Length];
                for(int i = 0; i < TerrainManager.Instance.customSequences.Length; i ++) {
                    contents[i] = TerrainManager.Instance.customSequences[i].sequenceName;
                }
                selection = GUILayout.SelectionGrid(selection, contents, 3);
                if(selection > -1) {
                    // Inserting the chosen sequence closes the submenu and unpauses the game,
                    // which was paused when the submenu opened.
                    TerrainManager.Instance.InsertCustomSequence(TerrainManager.Instance.customSequences[selection]);
                    sequenceDropDown = false;
                    GameStateManager.Instance.PauseGame(false);
                }
            } else if(itemZoneDropDown) {
                int selection = -1;
                string[] contents = new string[ItemZoneManager.Instance.itemZones.Length];
                for(int i = 0; i < ItemZoneManager.Instance.itemZones.Length; i ++) {
                    contents[i] = ItemZoneManager.Instance.itemZones[i].name;
                }
                selection = GUILayout.SelectionGrid(selection, contents, 3);
                if(selection > -1) {
                    // The grid index is passed straight to InsertItemZone, since the grid lists
                    // itemZones in array order.
                    ItemZoneManager.Instance.InsertItemZone(selection);
                    itemZoneDropDown = false;
                    GameStateManager.Instance.PauseGame(false);
                    MessageList.Instance.AddMessage("Changed Item Zone to  \"" + ItemZoneManager.Instance.itemZones[selection].name + "\"");
                }
            } else if(terrainDropDown) {
                // Only enabled zones are listed, so the grid index has to be mapped back to the
                // array index.
                int selection = -1;
                int activeZones = 0;
                for(int i = 0; i < TerrainManager.Instance.terrainZones.Length; i ++) {
                    if(TerrainManager.Instance.terrainZones[i].enabled) {
                        activeZones ++;
                    }
                }
                // Example: zones [A enabled, B disabled, C enabled] give contents [A, C] and
                // zoneIndices [0, 2]; clicking C (grid index 1) calls ChangeTerrainZone(2).
                string[] contents = new string[activeZones];
                int[] zoneIndices = new int[activeZones];
                for(int i = 0, j = 0; i < TerrainManager.Instance.terrainZones.Length; i ++) {
                    if(TerrainManager.Instance.terrainZones[i].enabled) {
                        contents[j] = TerrainManager.Instance.terrainZones[i].name;
                        zoneIndices[j ++] = i;
                    }
                }
                selection = GUILayout.SelectionGrid(selection, contents, 3);
                if(selection > -1) {
                    terrainDropDown = false;
                    GameStateManager.Instance.PauseGame(false);
                    TerrainManager.Instance.ChangeTerrainZone(zoneIndices[selection]);
                }
            } else {
                // Top-level grid: clicking a cell pauses the game and opens the matching submenu
                // on the next GUI call; with no click all three flags are set back to false.
                int selection = -1;
                string[] contents = new [] {
                    "Custom Sequences",
                    "Item Zones",
                    "Terrain Types"
                };
                selection = GUILayout.SelectionGrid(selection, contents , 3);
                if(selection > -1) {
                    GameStateManager.Instance.PauseGame(true);
                }
                sequenceDropDown = (selection == 0);
                itemZoneDropDown = (selection == 1);
                terrainDropDown = (selection == 2);
            }

            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
        }
    #endregion

        // Hidden button: an empty 160×80 area with the "EmptyBox" style in the top-right corner of
        // the virtual screen enters the Debug state during gameplay, unless the sequence or
        // terrain submenu is open or GUI transitions are running.
        if(GameStateManager.Instance.currentGameState == GameState.Gameplay && !(sequenceDropDown || terrainDropDown)) {
          
            if ( GUI.Button ( new Rect ( screenSize.x - 160, 0, 160, 80 ), string.Empty, "EmptyBox" )) {
                if(!GUIManager.Instance.transitionsInProgress) {
                    GameStateManager.Instance.ChangeGameState( GameState.Debug );
                }
            }
        }
		if ( GameStateManager.Instance.currentGameState == GameState.Debug ) 
		{

			GUILayout.BeginHorizontal ();

			// The lower bound is applied before the upper bound, so when both apply the upper
			// bound wins.
			if ( currentPage <= 0 )
				currentPage = 1;

			if ( currentPage > totalPages )
				currentPage = totalPages;

            GUILayout.Space(80);
			GUILayout.Space ( 80 );

			// The back and forward arrows are drawn only when a neighbouring page exists;
			// otherwise a spacer keeps the title roughly centred.
			if ( currentPage > 1 ) {
				if ( GUILayout.Button ( "<", GUILayout.Height ( 50 ), GUILayout.Width ( 60 ) ) ) {
					currentPage--;
				}
			}else
			GUILayout.Space ( 80 );
				
			GUILayout.FlexibleSpace ();
			GUILayout.Label ( "<color=black><size=35>" + pageTitle + "</size></color>" );
			GUILayout.FlexibleSpace ();

			if ( currentPage < totalPages ) {
				if ( GUILayout.Button ( ">", GUILayout.Height ( 50 ), GUILayout.Width ( 60 ) ) ) {
					currentPage++;
				}
			}
			else
			GUILayout.Space ( 80 );
            GUILayout.Space ( 80 );

			// Closing returns to previousGameState; if no overlay feature is on, the component
			// disables itself, which stops both OnGUI and Update, and so the fps count, until it
			// is enabled again.
			if ( GUILayout.Button ( "x", GUILayout.Height ( 50 ), GUILayout.Width ( 60 ) ) ) {
				GameStateManager.Instance.ChangeGameState ( previousGameState );

                if(!showDeviceFPS && !showKeypointList && !showTerrainSelectors) {
                    enabled = false;
                }
			}

			GUILayout.EndHorizontal ();
				
			scrollPos = GUILayout.BeginScrollView ( scrollPos, "Box" );

            // Any exception thrown while a page draws falls into the catch below, which shows the
            // exception text in place of the page.
            try {
                // Page numbers come from a counter that increases by one at each page check, so
                // pages are numbered in the order their blocks appear; adding or removing a block
                // renumbers every later page.
                int page = 1;
                if ( currentPage == page++ ) {
                    pageTitle = "Game Center Log";
                    // Log area takes half of the reference height; the actions go in two columns
                    // below it.
                    scrollPosCode = GUILayout.BeginScrollView(scrollPosCode, "Box", GUILayout.Height(buttonSize.y / 2.0f));
                    GUILayout.Label( GCManager.Instance.log, "Code" );

                    GUILayout.EndScrollView();

                    GUILayout.BeginHorizontal();
                    GUILayout.BeginVertical();

                    GUILayout.Label(GCManager.Instance.playerAlias, "Box");
                    // This toggle only displays the authentication state; its return value is
                    // discarded, so clicking it changes nothing.
                    GUILayout.Toggle(GameCenterBinding.isPlayerAuthenticated(), "Player Authenticated");
                    GUILayout.Label("Using Game Center?");
                    string [] gameCenterUsage = {"Declined", "Not Asked", "Accepted"};
                    // useGameCenter holds -1, 0 or 1 and is shifted by +1 to a grid index, then
                    // back by -1. Example: 0 ("Not Asked") is shown as index 1, and clicking
                    // "Accepted" (index 2) stores 1.
                    StatsManager.Instance.statsProfile.useGameCenter = GUILayout.SelectionGrid(StatsManager.Instance.statsProfile.useGameCenter+1, gameCenterUsage, 3)-1;
                    if(GUILayout.Button("Authenticate Player")) {
                        GCManager.Instance.SignIn();
                    }
                    if(GUILayout.Button("Get Achievements")) {
                        GCManager.Instance.GetAchievements();
                    }
                    if(GUILayout.Button("Submit Test Achievement")) {
                        GCManager.Instance.ReportAchievement("testAchievement", 100);
                    }
                    if(GUILayout.Button("Reset Achievements")) {
                        GameCenterBinding.resetAchievements();
                    }

                    GUILayout.EndVertical();
                    GUILayout.BeginVertical();
                    if(GUILayout.Button("Clear Log")) {
                        // Setting Length to 0 empties the log builder without replacing it.
                        GCManager.Instance._log.Length = 0;
                    }

                    if(GUILayout.Button("Request Friends Scores / Distances")) {
                        GCManager.Instance.RetrieveFriendScoresAndDistances();
                    }

                      if(GUILayout.Button("Request friend list")) {
                        GCManager.Instance.RetrieveFriends(true);
                    }
                    GUILayout.EndVertical();

                    GUILayout.EndHorizontal();
                    
                }

                if(currentPage == page++) {
                    pageTitle = "iCloud Profiles";
                    scrollPosCode = GUILayout.BeginScrollView(scrollPosCode, "Box");

                    
                    // This device's profile is listed first, and only after profiles have been
                    // loaded; the profiles of other devices follow in their stored order.
                    List<SerializableClasses.StatProfile> profiles = new List<SerializableClasses.StatProfile>();
                    if(iCloudSyncManager.Instance.profilesHaveBeenLoaded) {
                        profiles.Add(StatsManager.Instance.statsProfile);
                    }
                    foreach(var p in iCloudSyncManager.Instance.otherDeviceProfiles) {
                        profiles.Add(p);
                    }

                    _sb.Length = 0;

                    int profilesCount = profiles.Count;
                    if(profilesCount > 0) {
                        // Each of these assignments appends through the sb setter; the device list
                        // is numbered from 1, and the entry whose device name matches this
                        // device's profile is marked.
                        sb = string.Format("{0} Active Devices: \n-------------------\n", profilesCount);
                        for(int i = 0; i < profilesCount; i ++) {
                            sb = string.Format("{0}) {1} {2} \n", (i + 1), profiles[i].deviceName 
                                , profiles[i].deviceName == StatsManager.Instance.statsProfile.deviceName ? "(this device)" : string.Empty);
                        }
                    } else {
                        sb = "No active devices - pull from iCloud first\n";
                    }
                    sb = "\n\n";

                    if(profiles.Count > 0) {
                        // Table header: 29 spaces, then an 11-character column label for each
                        // profile ("         1 " for a one-digit number), then the combined
                        // column.
                        for(int i = 0; i < 29; i ++) {
                            sb = " ";
                        }
                        for(int i = 0; i < profilesCount; i ++) {
                            sb = "         " + (i + 1) + " ";
                        }

                        sb = "  Combined\n";

                        #pragma warning disable
                        // The separator is as wide as the table: 28 for the name column plus 11
                        // for each profile column and the combined column. Example: 2 profiles
                        // give 28 + 3 × 11 = 61 dashes.
                        for(int i = 0; i < 28 + (profilesCount + 1) * 11; i ++) {
                            sb = "-";
                        }
                        #pragma warning restore
                        sb = "\n\n";

                        // One row for each public int field of StatProfile whose name does not
                        // contain "_Max"; the other field types are skipped.
                        foreach(FieldInfo fi in typeof(SerializableClasses.StatProfile).GetFields()) {
                            if(fi.FieldType == typeof(int) && ! fi.Name.Contains("_Max")) {
                                string name = Utilities.FormatVariableName(fi.Name);
                                sb = name;

                                // Pads the formatted name to 28 characters; names of 28 characters
                                // or more get no padding and push the row's columns right.
                                for(int i = 0; i < 28 - name.Length; i ++) {
                                    sb = " ";
                                }

                                for(int i = 0; i < profiles.Count; i ++) {
                                    int val = (int)fi.GetValue(profiles[i]);
                                    sb = "  ";
                                    // Each value is right-aligned in 11 characters: two spaces,
                                    // then padding up to 9 digits. Example: 1234 becomes 2 + 5
                                    // spaces + "1234".
                                    for(int j = 0; j < 9 - val.ToString().Length; j ++) {
                                        sb = " ";
                                    }
                                    sb = val.ToString();  
                                }

                                // The combined column reads a property named like the field with
                                // underscores removed (a field "a_b" maps to property "ab"), taken
                                // from profiles[0]; the row's line break is appended only in this
                                // branch.
                                PropertyInfo combinedProperty = typeof(SerializableClasses.StatProfile).GetProperty(fi.Name.Replace("_", string.Empty));
                                if(combinedProperty != null) {
                                    int val = (int)combinedProperty.GetValue(profiles[0], null);
                                    sb = "  ";
                                    for(int j = 0; j < 9 - val.ToString().Length; j ++) {
                                        sb = " ";
                                    }
                                    sb = val + "\n\n";
                                }
                            }
                        }
                    }

                    GUILayout.Label(sb, "Code" );

                    GUILayout.EndScrollView();
                    GUILayout.BeginHorizontal();
                    GUILayout.FlexibleSpace();

                    if(GUILayout.Button("Load Profiles")) {
                        iCloudSyncManager.Instance.LoadProfiles( );
                    }
                    if(GUILayout.Button("Save Profiles")) {
                        iCloudSyncManager.Instance.SaveProfile();
                    }
                    GUILayout.EndHorizontal();
                }

                if(currentPage == page++) {
                    pageTitle = "iCloud Log";
                    scrollPosCode = GUILayout.BeginScrollView(scrollPosCode, "Box");
                    GUILayout.Label( iCloudSyncManager.Instance.log, "Code" );
                    GUILayout.EndScrollView();
                    GUILayout.BeginHorizontal();
                    if(GUILayout.Button("Clear Log")) {
                        iCloudSyncManager.Instance._log.Length = 0;
                    }
                    showDetailedCloudLog = GUILayout.Toggle(showDetailedCloudLog, "Detailed Log");
                    if(GUILayout.Button("Email Log")) {
                        SendLogAsEmail("iCloud", iCloudSyncManager.Instance.log);
                    }
                    if(GUILayout.Button("Load Profiles")) {
                        iCloudSyncManager.Instance.LoadProfiles( );
                    }
                    if(GUILayout.Button("Save Profiles")) {
                        iCloudSyncManager.Instance.SaveProfile();
                    }
                    
                    GUILayout.EndHorizontal();
                }

                // Cloud files page: local files and active profiles on the left, cloud files and
                // profile actions on the right, each column about half the reference width.
                if(currentPage == page++) {
                    pageTitle = "iCloud Files";
                    string files = "LOCAL FILES " + "\n";
                    files += iCloudSyncManager.Instance.GetFormattedFileList(true);
                    string cloudString = "CLOUD FILES " + "\n";
                    cloudString += iCloudSyncManager.Instance.GetFormattedFileList(false);

                    List<SerializableClasses.StatProfile> profiles = new List<SerializableClasses.StatProfile>();
                    if(iCloudSyncManager.Instance.profilesHaveBeenLoaded) {
                        profiles.Add(StatsManager.Instance.statsProfile);
                    }
                    foreach(var p in iCloudSyncManager.Instance.otherDeviceProfiles) {
                        profiles.Add(p);
                    }
                    string profilesString = "ACTIVE PROFILES " + "\n";
                    if(Application.isPlaying) {
                        // Profile status text: needs initializing when nothing is loaded and no
                        // files are counted, not yet loaded when files exist, and otherwise one
                        // line for each profile with its name padded to 30 characters before its
                        // time stamp.
                        if(!iCloudSyncManager.Instance.profilesHaveBeenLoaded && iCloudSyncManager.Instance.CountFiles() == 0) {
                            profilesString += "No files found, needs initializing";
                        } else if(!iCloudSyncManager.Instance.profilesHaveBeenLoaded) {
                            profilesString += "Profiles not yet loaded";
                        } else 

                        if(!(profiles.Count > 0)) {
                            profilesString = "No active profiles";
                        } else {
                            for(int i = 0; i < profiles.Count; i ++) {
                                profilesString += profiles[i].deviceName;
                                for(int j = 0; j < 30 - profiles[i].deviceName.Length; j ++){
                                    profilesString += " ";
                                }
                                profilesString += profiles[i].timeStamp + "\n";
                            }
                        }
                    }
                    GUILayout.BeginHorizontal();
                    GUILayout.BeginVertical( GUILayout.Width(buttonSize.x * 0.5f) );
                    scrollPosCode = GUILayout.BeginScrollView(scrollPosCode, "Box");
                    GUILayout.Label( files, "Code" );

                    // Places a 40×40 "x" button over the top-right corner of the label just drawn:
                    // 25 units in from its right edge and 15 above its top.
                    var lastRect = GUILayoutUtility.GetLastRect();
                    var deleteButtonRect = new Rect(lastRect.x +
                                                    lastRect.width - 25,
                                                    lastRect.y - 15,
                                                    40,
                                                    40);
                    if (GUI.Button(deleteButtonRect, "x"))
                    {
                        // The argument picks the file set, matching GetFormattedFileList: true
                        // deletes local files, false (further below) deletes cloud files.
                        iCloudSyncManager.Instance.DeleteFiles(true);
                    }

                    GUILayout.EndScrollView();
                    // This view shares scrollPosCode with the two other views on this page, so
                    // scrolling one scrolls all three.
                    scrollPosCode = GUILayout.BeginScrollView(scrollPosCode, "Box");
                    GUILayout.Label( profilesString, "Code" );
                    GUILayout.EndScrollView();
                    GUILayout.EndVertical();
                    GUILayout.BeginVertical( GUILayout.Width(buttonSize.x*0.5f) );
                    scrollPosCode = GUILayout.BeginScrollView(scrollPosCode, "Box");
                    GUILayout.Label( cloudString, "Code" );
                    lastRect = GUILayoutUtility.GetLastRect();
                    deleteButtonRect = new Rect(lastRect.x +
                                                    lastRect.width - 25,
                                                    lastRect.y - 15,
                                                    40,
                                                    40);
                    if (GUI.Button(deleteButtonRect, "x"))
                    {
                        iCloudSyncManager.Instance.DeleteFiles(false);
                    }
                    GUILayout.EndScrollView();
                    if(GUILayout.Button("Load Profiles")) {
                        iCloudSyncManager.Instance.LoadProfiles( );
                    }
                    if(GUILayout.Button("Save Profiles")) {
                        iCloudSyncManager.Instance.SaveProfile();
                    }
                    if(GUILayout.Button("Clear Profiles")) {
                        iCloudSyncManager.Instance.ClearProfiles();
                    }
                    iCloudSyncManager.Instance.autoSync = GUILayout.Toggle(iCloudSyncManager.Instance.autoSync, "Auto Sync");
                    GUILayout.EndVertical();
                    GUILayout.EndHorizontal();
                }
                else if ( currentPage == page++ ) 
                {
                    pageTitle = "Debug Settings";


                    GUILayout.BeginHorizontal();
                    GUILayout.BeginVertical ( "EmptyBox" );

                        showDebugMessages = GUILayout.Toggle ( showDebugMessages, "Show Debug Messages" );
                        showDeviceFPS = GUILayout.Toggle ( showDeviceFPS, "Show Device FPS" );
                        showKeypointList = GUILayout.Toggle ( showKeypointList, "Show Keypoint List" );

                        // Shows the current active state of the slow-motion button object and
                        // writes the toggle result straight back to SetActive.
                        slowDownButton.SetActive(GUILayout.Toggle(slowDownButton.activeSelf, "Enable slowmo button"));

                        TutorialManager.Instance.tutorialComplete = GUILayout.Toggle( TutorialManager.Instance.tutorialComplete, "Tutorial Complete" );

                        // The tutorial flag is copied into the stats profile as 1 or 0 on every
                        // GUI call while this page is open.
                        StatsManager.Instance.statsProfile.tutorialComplete = TutorialManager.Instance.tutorialComplete ? 1 : 0;
                    GUILayout.EndVertical();

                    GUILayout.BeginVertical ( "EmptyBox" );
                        disableGameOver = GUILayout.Toggle ( disableGameOver, "Disable Game Over" );
                        showTerrainSelectors = GUILayout.Toggle ( showTerrainSelectors, "Show Terrain Selectors" );
                        boostMeter.enabled = GUILayout.Toggle ( boostMeter.enabled, "Show Speed Meter" );
                        debugTerrainZones = GUILayout.Toggle ( debugTerrainZones, "Show Item Zones" );
                        Player.Instance.wingsuitAvailable = GUILayout.Toggle ( Player.Instance.wingsuitAvailable, "Wingsuit available" );

                        // Same mirroring as the tutorial flag: wingsuit availability is copied
                        // into the stats profile as 1 or 0.
                        StatsManager.Instance.statsProfile.wingsuit = Player.Instance.wingsuitAvailable ? 1 : 0;
                       
                    GUILayout.EndVertical();  
                    GUILayout.EndHorizontal();
                  
                }

                else if ( currentPage == page++ ) 
                {
                    pageTitle = "Difficulty Settings";

                    GUILayout.BeginHorizontal();
                    GUILayout.Space ( 200 );

                    DifficultyManager diffMgr = DifficultyManager.Instance;
                    // Progress is the player's x position; the shown difficulty is that position
                    // over distanceRange, clamped to 0..1, as a whole percent. Example: 12,500
                    // with a range of 25,000 shows 50%.
                    float distance = Player.Instance.thisTrans.position.x;
                    GUILayout.BeginVertical ( "EmptyBox" );
                        GUILayout.BeginHorizontal ( "Box" );
                        GUILayout.Label ( "Player distance:" + "\n" + "Difficulty:"  + "\n" + "Rock spacing:" );
                        GUILayout.Label (string.Format(  "{0}" + " \n" + "{1}% \n" + "{2}-{3}m"
                            , ( (int) distance ).ToString("n0", LocalisationManager.currentCulture)
                            , ( (int) ( Mathf.Clamp01(distance / diffMgr.distanceRange) * 100 ) ), diffMgr.currentObstacleSpacing.min * 2, diffMgr.currentObstacleSpacing.max * 2), "Label Right" );
                        GUILayout.EndHorizontal();

                        GUILayout.BeginHorizontal();
                        GUILayout.Label ( "Easy:" );
                        GUILayout.Label ( string.Format( "{0}-{1}m", diffMgr.obstacleSpacingStart.min * 2, diffMgr.obstacleSpacingStart.max * 2 ), "Label Right" );
                        GUILayout.EndHorizontal();
                        // Sliders span 2..100 and are cast to int; the max is then clamped to at
                        // least the min, so dragging the min above the max drags the max along.
                        diffMgr.obstacleSpacingStart.min = (int)GUILayout.HorizontalSlider ( diffMgr.obstacleSpacingStart.min, 2, 100 );
                        diffMgr.obstacleSpacingStart.max = (int)GUILayout.HorizontalSlider ( diffMgr.obstacleSpacingStart.max, 2, 100 );
                        diffMgr.obstacleSpacingStart.max = Mathf.Clamp( diffMgr.obstacleSpacingStart.max, diffMgr.obstacleSpacingStart.min, 100 );

                        GUILayout.BeginHorizontal();
                        GUILayout.Label ( "Hard:" );
                        GUILayout.Label ( string.Format( "{0}-{1}m", diffMgr.obstacleSpacingEnd.min * 2, diffMgr.obstacleSpacingEnd.max * 2 ), "Label Right" );
                        GUILayout.EndHorizontal();
                        diffMgr.obstacleSpacingEnd.min = (int)GUILayout.HorizontalSlider ( diffMgr.obstacleSpacingEnd.min, 2, 100 );
                        diffMgr.obstacleSpacingEnd.max = (int)GUILayout.HorizontalSlider ( diffMgr.obstacleSpacingEnd.max, 2, 100 );
                        diffMgr.obstacleSpacingEnd.max = Mathf.Clamp( diffMgr.obstacleSpacingEnd.max, diffMgr.obstacleSpacingEnd.min, 100 );


                        GUILayout.BeginHorizontal();
                        GUILayout.Label ( "Distance Range:" );
                        GUILayout.Label ( string.Format( "{0}m", diffMgr.distanceRange.ToString("n0", LocalisationManager.currentCulture) ), "Label Right" );
                        GUILayout.EndHorizontal();
                        // The slider works in thousands from 1 to 50, and the int cast drops the
                        // fraction. Example: a slider value of 12.7 stores 12,000.
                        diffMgr.distanceRange = (int) ( GUILayout.HorizontalSlider ( diffMgr.distanceRange / 1000f, 1, 50 ) ) * 1000;

                    GUILayout.EndVertical();

                    GUILayout.Space ( 200 );
                    GUILayout.EndHorizontal();
                }

                else if ( currentPage == page++ ) 
                {
                    pageTitle = "Goals";

                    GUILayout.BeginHorizontal();

                    GUILayout.Space ( 200 );
                    GUILayout.BeginVertical ( "EmptyBox" );

					GUILayout.Label ( "Current Level: " + GoalManager.Instance.currentLevel.ToString() );

                    GUILayout.BeginHorizontal();
                    // Lowering the level stops at 0; raising it is blocked once goalsComplete is
                    // set. After either change, every goal of currentGoalLevel is reset.
                    if(GUILayout.Button ( "-" )) {
                        if(GoalManager.Instance.currentLevel > 0) {
                            GoalManager.Instance.currentLevel --;
                            for(int i = 0; i < GoalManager.Instance.currentGoalLevel.goals.Length; i ++) {
                                GoalManager.Instance.currentGoalLevel.goals[i].ResetGoal();
                            }
                        }
                    }
                    if(GUILayout.Button ( "+" )) {
                        if(!GoalManager.Instance.goalsComplete) {
                            GoalManager.Instance.currentLevel ++;
                            for(int i = 0; i < GoalManager.Instance.currentGoalLevel.goals.Length; i ++) {
                                GoalManager.Instance.currentGoalLevel.goals[i].ResetGoal();
                            }
                        }
                    }
                     GUILayout.EndHorizontal();

                    if(!GoalManager.Instance.goalsComplete) {
                        for(int i = 0; i < GoalManager.Instance.currentGoalLevel.goals.Length; i ++) {

                            // Unchecking a goal that was complete resets it and sets its progress
                            // to 0; checking one only sets its complete flag.
                            bool complete = GoalManager.Instance.currentGoalLevel.goals[i].complete;
                            GoalManager.Instance.currentGoalLevel.goals[i].complete
                            = GUILayout.Toggle(
                                complete
                                , GoalManager.Instance.currentGoalLevel.goals[i].ToString() );

                            if(complete && !GoalManager.Instance.currentGoalLevel.goals[i].complete) {
                                GoalManager.Instance.currentGoalLevel.goals[i].ResetGoal();
                                GoalManager.Instance.currentGoalLevel.goals[i].progressValue = 0;
                            }
                        }
                    } else {
                        GUILayout.Label (Localization.Get( "level_complete" ));
                    }
					
					GUILayout.EndVertical ();

					GUILayout.Space ( 200 );
					GUILayout.EndHorizontal();
				}
				
				else if ( currentPage == page++ ) 
				{
					pageTitle = "Language";
					
					GUILayout.BeginHorizontal();
					
					GUILayout.Space ( 200 );
					GUILayout.BeginVertical ( "EmptyBox" );

					SystemLanguage[] availableLanguages = LocalisationManager.Instance.availableLanguages.ToArray();
					SystemLanguage currentLanguage = LocalisationManager.Instance.currentLanguage;
					
					string[] contents = new string[availableLanguages.Length];
					// If the current language is not in the list, the grid highlights the first
					// entry.
					int selection = 0;

					for ( int i = 0; i < availableLanguages.Length; i++ ) 
					{
						contents[i] = availableLanguages[i].ToString();

						if ( currentLanguage == availableLanguages[i] )
							selection = i;
					}

					int newSelection = GUILayout.SelectionGrid ( selection, contents, 2 );

					// ChangeLanguage is called only when the grid returns a different index, that
					// is, only on a click on another language.
					if ( selection != newSelection )
						LocalisationManager.Instance.ChangeLanguage ( availableLanguages[newSelection] );
					
					GUILayout.EndVertical ();
					
					GUILayout.Space ( 200 );
					GUILayout.EndHorizontal();
				}
				
				else if ( currentPage == page++ ) 
				{
					pageTitle = "Lighting / Weather";
					
					GUILayout.BeginHorizontal();

					GUILayout.BeginVertical ( "EmptyBox" );

						GUILayout.Label ( "Hemisphere:" );

						// The hemisphere enum is shown as a two-cell grid: index 0 is stored as
						// Northern and any other index as Southern.
						int gridVal = (int) LightingManager.Instance.hemisphere;

						string [] gridContent = { "Northern", "Southern" };

						gridVal = GUILayout.SelectionGrid ( gridVal , gridContent , 2 );
						
						LightingManager.Instance.hemisphere = gridVal == 0 ? LightingManager.Hemisphere.Northern : LightingManager.Hemisphere.Southern;

						GUILayout.Label ( "Time of day:" );
						// Time of day runs from 0 to 360.
						LightingManager.Instance.currentTime = GUILayout.HorizontalSlider ( LightingManager.Instance.currentTime, 0, 360 );

						GUILayout.Label ( "Clock speed:" );
						// Clock speed may be negative; the buttons below set it to 200 or 0.
						LightingManager.Instance.clockSpeed = GUILayout.HorizontalSlider ( LightingManager.Instance.clockSpeed, -10000, 10000 );

						if ( GUILayout.Button ( "Default Clock speed" ) )
							LightingManager.Instance.clockSpeed = 200;

                        if ( GUILayout.Button ( "Pause Clock speed" ) )
							LightingManager.Instance.clockSpeed = 0;
						
					GUILayout.EndVertical ();
					
					GUILayout.BeginVertical ( "EmptyBox", GUILayout.Width ( buttonSize.x * 0.4f ) );

						GUILayout.Label ( "Weather" );
					
						// The loop starts at index 1, so the first weather system gets no label or
						// strength slider; strengths range from 0 to 0.8.
						for ( int i = 1; i < LightingManager.Instance.weatherSystems.Length; i ++ ) {
							GUILayout.Label ( LightingManager.Instance.weatherSystems[ i ].name + ( i == LightingManager.Instance.currentWeatherIndex ? " (Active)" : string.Empty ) );
							LightingManager.Instance.weatherSystems[ i ].strength = GUILayout.HorizontalSlider ( LightingManager.Instance.weatherSystems[ i ].strength, 0, 0.8f );
						}
						
						LightingManager.Instance.autoWeather = GUILayout.Toggle ( LightingManager.Instance.autoWeather, "Auto Weather" );

						clock.SetActive( GUILayout.Toggle ( clock.activeSelf, "Show in game clock" ) );
						
					GUILayout.EndVertical ();
					
					GUILayout.EndHorizontal();
				}

				else if ( currentPage == page++ ) 
				{
					pageTitle = "UI";
					
					GUILayout.BeginHorizontal();
					GUILayout.Space ( 200 );
					GUILayout.BeginVertical ( "EmptyBox" );
						
						GUILayout.Label ( "Pause menu clipping style:" );

                        // These controls are drawn only when a pause menu instance exists.
                        if(GuiPauseMenu.Instance != null) {
						    int gridVal = (int) GuiPauseMenu.Instance.clippingType;
						
						    // Casting the grid index back to the enum assumes the enum's values
						    // run 0, 1, 2… in declaration order, as GetNames lists them.
						    gridVal = GUILayout.SelectionGrid ( gridVal , System.Enum.GetNames( typeof( UIDrawCall.Clipping ) ) , 2 );
						
						    GuiPauseMenu.Instance.clippingType = (UIDrawCall.Clipping) gridVal;
						
						    GuiPauseMenu.Instance.panelHiding = GUILayout.Toggle ( GuiPauseMenu.Instance.panelHiding, "panelHiding" );
						    GuiPauseMenu.Instance.titleScrolling = GUILayout.Toggle ( GuiPauseMenu.Instance.titleScrolling, "titleScrolling" );
						    GuiPauseMenu.Instance.titleFading = GUILayout.Toggle ( GuiPauseMenu.Instance.titleFading, "titleFading" );
						    GuiPauseMenu.Instance.enableNestedPanels = GUILayout.Toggle ( GuiPauseMenu.Instance.enableNestedPanels, "enableNestedPanels" );
                        }

					GUILayout.EndVertical();
					GUILayout.Space ( 200 );
					GUILayout.EndHorizontal();
				}
				else if ( currentPage == page++ ) 
				{
					pageTitle = "Blur";
					GUILayout.BeginHorizontal();
					GUILayout.Space ( 200 );
					GUILayout.BeginVertical ( "EmptyBox" );

						// Turning blur on or off also enables or disables the Blur component
						// itself.
						blurScript.blurEnabled = GUILayout.Toggle ( blurScript.blurEnabled, "blur enabled" );
						blurScript.enabled = blurScript.blurEnabled;

						// GUI.enabled is global GUI state. When blur is off, every control from
						// here to the restore near the end of this page is greyed out.
						if( !blurScript.blurEnabled ) GUI.enabled = false;

						GUILayout.BeginHorizontal();
						GUILayout.Label ( "Target Blur:" );
						GUILayout.Label (  blurScript.targetBlur.ToString(), "Label Right" );
						GUILayout.EndHorizontal();
						blurScript.targetBlur = GUILayout.HorizontalSlider ( blurScript.targetBlur, 0, 30 );
						blurScript.scaleWithScreenWidth = GUILayout.Toggle ( blurScript.scaleWithScreenWidth, "Scale With Screen Width" );
						blurScript.applyScale = GUILayout.Toggle ( blurScript.applyScale, "Animate transition scale" );
						
						blurScript.smartScaling = GUILayout.Toggle ( blurScript.smartScaling, "Smart scaling (stepped)" );

						if(blurScript.smartScaling) {
							GUILayout.Label ( "Smart scaling mode:" );
							blurScript.smartScalingMode = (Blur.SmartScalingMode)GUILayout.SelectionGrid((int)blurScript.smartScalingMode, System.Enum.GetNames( typeof( Blur.SmartScalingMode ) ) , 4 );

							// With smart scaling on, the downsample, iterations and size sliders
							// after the mode grid are greyed out.
							GUI.enabled = false;
						}

					
						GUILayout.BeginHorizontal();
						GUILayout.Label ( "Downsample:" );
						GUILayout.Label ( blurScript.downsample.ToString() , "Label Right" );
						GUILayout.EndHorizontal();
						blurScript.downsample = (int)GUILayout.HorizontalSlider ( blurScript.downsample, 0, 5 );


						GUILayout.BeginHorizontal();
						GUILayout.Label ( "Iterations:" );
						GUILayout.Label ( blurScript.blurIterations.ToString() , "Label Right" );
						GUILayout.EndHorizontal();
						blurScript.blurIterations = (int)GUILayout.HorizontalSlider ( blurScript.blurIterations, 0, 5 );
					
						
						GUILayout.BeginHorizontal();
						GUILayout.Label ( "Size:" );
						GUILayout.Label ( blurScript.blurSize.ToString() , "Label Right" );
						GUILayout.EndHorizontal();
						blurScript.blurSize = GUILayout.HorizontalSlider ( blurScript.blurSize, 0, 20 );

						// Turns controls back on after the three sliders only when smart scaling
						// alone disabled them; when blur is off they stay disabled.
						if(blurScript.smartScaling && blurScript.blurEnabled) {
							GUI.enabled = true;
						}

						GUILayout.Label ( "Gauss Type:" );
						
						// Any blur type other than 0 is shown as the second cell; the grid result
						// is stored as StandardGauss or SgxGauss.
						int gridVal = (int) blurScript.blurType == 0 ? 0 : 1;
						string[] content = { "Standard Gauss", "SGX Gauss" };

						gridVal = GUILayout.SelectionGrid ( gridVal , content , 2 );

						blurScript.blurType = gridVal == 0 ? Blur.BlurType.StandardGauss : Blur.BlurType.SgxGauss;

						// The filter mode grid uses the FilterMode enum names, so the index is
						// cast back to the enum by position.
						blurScript.filterMode =  (FilterMode) GUILayout.SelectionGrid ( (int)blurScript.filterMode , System.Enum.GetNames( typeof( FilterMode ) ) , 3 );
						
						blurScript.fragDownSample = GUILayout.Toggle ( blurScript.fragDownSample, "Frag DownSample" );

						blurScript.autoFrameRate = GUILayout.Toggle ( blurScript.autoFrameRate, "Auto Frame Rate" );

						// With automatic frame rate on, the three frame-rate sliders are shown and
						// the manual FPS slider below is greyed out.
						if(blurScript.autoFrameRate) {
							GUILayout.BeginHorizontal();
							GUILayout.Label ( "Paused:" );
							GUILayout.Label ( blurScript.pausedFrameRate.ToString() , "Label Right" );
							GUILayout.EndHorizontal();
							blurScript.pausedFrameRate = (int)GUILayout.HorizontalSlider ( blurScript.pausedFrameRate, 0, 60 );

							GUILayout.BeginHorizontal();
							GUILayout.Label ( "Unpaused:" );
							GUILayout.Label ( blurScript.unpausedFrameRate.ToString() , "Label Right" );
							GUILayout.EndHorizontal();
							blurScript.unpausedFrameRate = (int)GUILayout.HorizontalSlider ( blurScript.unpausedFrameRate, 0, 60 );
							
							GUILayout.BeginHorizontal();
							GUILayout.Label ( "Transition:" );
							GUILayout.Label ( blurScript.transitionFrameRate.ToString() , "Label Right" );
							GUILayout.EndHorizontal();
							blurScript.transitionFrameRate = (int)GUILayout.HorizontalSlider ( blurScript.transitionFrameRate, 0, 60 );

							GUI.enabled = false;
						}

						GUILayout.BeginHorizontal();

						GUILayout.Label ( "FPS:" );
						GUILayout.Label ( blurScript.updateFrameRate.ToString() , "Label Right" );
						GUILayout.EndHorizontal();
						blurScript.updateFrameRate = (int)GUILayout.HorizontalSlider ( blurScript.updateFrameRate, 0, 60 );
						
						// Restores GUI.enabled in each case that set it to false above (blur off,
						// or automatic frame rate), so the page footer and later GUI calls are not
						// greyed out.
						if(!blurScript.blurEnabled || blurScript.autoFrameRate) GUI.enabled = true;

					GUILayout.EndVertical();
					GUILayout.Space ( 200 );
					GUILayout.EndHorizontal();
				}
				else if ( currentPage == page++ ) 
				{
					pageTitle = "Graphics";
					
					GUILayout.BeginHorizontal();

					// One button for each graphics level; clicking applies that level through
					// SetGraphicsLevel.
					for ( int i = 0; i < Singleton<GraphicsManager>.Instance.graphicsLevels.Length; i ++ ) {
                        if(GUILayout.Button( Singleton<GraphicsManager>.Instance.graphicsLevels[i].description)) {
                            Singleton<GraphicsManager>.Instance.SetGraphicsLevel( Singleton<GraphicsManager>.Instance.graphicsLevels[i]);
                        }
					}

					GUILayout.EndHorizontal ();
					GUILayout.BeginHorizontal();
					
					GUILayout.BeginVertical ( "EmptyBox" );
					Singleton<GraphicsManager>.Instance.currentGraphicsSettings.enableLightFlares = GUILayout.Toggle ( Singleton<GraphicsManager>.Instance.currentGraphicsSettings.enableLightFlares, "Light Flares" );
					Singleton<GraphicsManager>.Instance.currentGraphicsSettings.enableShadows = GUILayout.Toggle ( Singleton<GraphicsManager>.Instance.currentGraphicsSettings.enableShadows, "Shadows" );
					// The checkbox state is read from the engine's current target frame rate, but
					// only the settings' framerate (30 or 60) is written; the change reaches the
					// engine when the settings are propagated below.
					bool fpsLock = GUILayout.Toggle ( Application.targetFrameRate == 30, "Lock at 30fps" );
					Singleton<GraphicsManager>.Instance.currentGraphicsSettings.framerate = fpsLock ? 30 : 60;

					Singleton<GraphicsManager>.Instance.currentGraphicsSettings.terrainUseSharedMaterial = GUILayout.Toggle ( Singleton<GraphicsManager>.Instance.currentGraphicsSettings.terrainUseSharedMaterial, "Disable Terrain Stripes" );
					GUILayout.EndVertical ();

					GUILayout.BeginVertical ( "EmptyBox", GUILayout.Width ( buttonSize.x * 0.6f ) );
					
					GUILayout.BeginHorizontal();
					GUILayout.Label ( "Trail Particles:" );
					GUILayout.Label ( Singleton<GraphicsManager>.Instance.currentGraphicsSettings.playerTrailParticles.ToString() , "Label Right" );
					GUILayout.EndHorizontal();
					Singleton<GraphicsManager>.Instance.currentGraphicsSettings.playerTrailParticles = (int)GUILayout.HorizontalSlider ( Singleton<GraphicsManager>.Instance.currentGraphicsSettings.playerTrailParticles, 0, 300 );
					
					GUILayout.BeginHorizontal();
					GUILayout.Label ( "Anti Alaising:" );
					GUILayout.Label ( QualitySettings.antiAliasing.ToString() + "xAA" , "Label Right" );
					GUILayout.EndHorizontal();
					// Anti-aliasing is edited as a power of two: log2 of the current sample count
					// feeds a 0..3 slider, and 2 raised to the slider value is cast to int.
					// Example: 4× gives a slider value of 2.
					float val = Mathf.Log ( QualitySettings.antiAliasing ) / Mathf.Log ( 2f );
					val  = GUILayout.HorizontalSlider ( val, 0, 3 );
					Singleton<GraphicsManager>.Instance.currentGraphicsSettings.antiAliasing = (int) Mathf.Pow ( 2f, val );
					
					GUILayout.EndVertical ();
					
					GUILayout.EndHorizontal();

                    // While playing, the edited settings are pushed out on every GUI call while
                    // this page is open, not only when a control changes.
                    if(Application.isPlaying) {
                        Singleton<GraphicsManager>.Instance.PropagateGraphicsSettings();
                    }
				}
				else if ( currentPage == page++ ) 
				{
					pageTitle = "Player Settings";
					
					GUILayout.BeginHorizontal();
					GUILayout.Space ( 200 );

					GUILayout.BeginVertical ( "EmptyBox" );

						// Casting the grid index back to Character.Type relies on the enum values
						// matching their position in GetNames.
						int selection = (int) CharacterManager.Instance.currentCharacter;
						
						CharacterManager.Instance.currentCharacter = (Character.Type)GUILayout.SelectionGrid ( selection, System.Enum.GetNames( typeof ( Character.Type ) ), 3 );

						// Two labels side by side: the first holds the stat names, the second the
						// values, one line each in the same order, so the lines match up only if
						// both lists keep that order.
						GUILayout.BeginHorizontal();

						string label = "Player Name:\n";
						label +=	"Speed Limit:\n";
						label +=	"Sonic Boom Time:\n";
						label +=	"Boost Time:\n";
						label +=	"Backflip Speed:\n";
						label +=	"Unwind Speed:\n";
						label +=	"Jump Strength:\n";
						label +=	"Sitting Jump Strength:\n";
						label +=	"Landing Target Size:\n";
						label +=	"Default Air Drag:\n";
						label +=	"Flipping Air Drag:\n";
						label +=	"Acceleration Speed:\n";
						label +=	"Hill Momentum Factor:\n";
						label +=	"Gravity Scale:\n";

						GUILayout.Label ( label );
						
						// The name is looked up with the selection read before the grid, so after
						// a click the name matches the new character only from the next GUI call.
						label = ( System.Enum.GetNames( typeof( Character.Type ) )[selection] ) + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.speedLimit + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.sonicBoomTime + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.boostTime + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.backflipSpeed + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.unwindSpeed + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.jumpStrength + "\n";
						label +=   	CharacterManager.Instance.currentCharacterStats.sittingJumpStrength + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.landingTargetSize + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.defaultAirDrag + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.flippingAirDrag + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.accelerationSpeed + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.hillMomentumFactor + "\n";
						label +=	CharacterManager.Instance.currentCharacterStats.gravityScale + "\n";
					
						GUILayout.Label ( label );

						GUILayout.EndHorizontal();
					
					GUILayout.EndVertical();

					GUILayout.Space ( 200 );
					GUILayout.EndHorizontal();
				}
				else if ( currentPage == page++ ) 
				{
					pageTitle = "Elder Settings";
					
					GUILayout.BeginHorizontal();
					GUILayout.Space ( 200 );
					GUILayout.BeginVertical ( "EmptyBox" );
						
						ElderManager.Instance.eldersEnabled = GUILayout.Toggle ( ElderManager.Instance.eldersEnabled, "Elders Enabled" );
						
					GUILayout.BeginHorizontal();
					
					if ( GUILayout.Button ( "Spawn Elder" ) )
						ElderManager.Instance.InsertElder();
					
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					
					GUILayout.Label ( "First Elder Spacing: " );
					GUILayout.Label ( ElderManager.Instance.firstElderInsert.ToString () , "Label Right" );
					
					GUILayout.EndHorizontal();
					
					// First elder position and the spacing min and range all run from 0 to 10000;
					// the spacing is shown as min to min + range.
					ElderManager.Instance.firstElderInsert = GUILayout.HorizontalSlider ( ElderManager.Instance.firstElderInsert, 0, 10000 );
					
					GUILayout.BeginHorizontal();
					
					GUILayout.Label ( "Elder Spacing: " );
					GUILayout.Label ( ElderManager.Instance.elderSpacing.min + " - " + ( ElderManager.Instance.elderSpacing.min + ElderManager.Instance.elderSpacing.range ), "Label Right" );
					
					GUILayout.EndHorizontal();
					
					ElderManager.Instance.elderSpacing.min = GUILayout.HorizontalSlider ( ElderManager.Instance.elderSpacing.min, 0, 10000 );
					ElderManager.Instance.elderSpacing.range =  GUILayout.HorizontalSlider ( ElderManager.Instance.elderSpacing.range, 0, 10000 );

					GUILayout.Label ( "Next Elder Insert: " + ElderManager.Instance.nextElderInsert );
					


					GUILayout.EndVertical();
					GUILayout.Space ( 200 );
					GUILayout.EndHorizontal();
				}
            } catch (Exception e) {
                // Replaces the page with the exception text and an option to send it by email.
                pageTitle = "An exception occurred";
                     scrollPosCode = GUILayout.BeginScrollView(scrollPosCode, "Box");

                GUILayout.Label(e.ToString(), "Code");
                GUILayout.EndScrollView();
                GUILayout.BeginHorizontal();
                if(GUILayout.Button( "Email Exception")) {
                    SendLogAsEmail("Debug Menu Error", e.ToString());
                }
                GUILayout.EndHorizontal();
            }

			GUILayout.EndScrollView();
	
			GUILayout.BeginHorizontal();
			
			GUILayout.FlexibleSpace ();
			// Page footer, drawn after the clamping above, so it shows the page number actually in
			// use.
			GUILayout.Label ( "<color=black><size=23>" +"Page " +currentPage + " / " + totalPages + "</size></color>" );

			GUILayout.FlexibleSpace ();
			GUILayout.EndHorizontal();
		}
		
		// Closes the full-screen vertical group opened near the start of OnGUI.
		GUILayout.EndVertical ();
	}

    /// <summary>
    /// Opens a mailto link through Application.OpenURL, with the log name in the subject and the
    /// log text as the body, both URL-escaped; the platform's mail handler does the rest.
    /// </summary>
    private void SendLogAsEmail(string logName, string logContent) {
        string email = "hello@studio.example";
        string subject = MyEscapeURL ( string.Format( "Alto's Adventure {0} log", logName ) );
        string body = MyEscapeURL (logContent );
        Application.OpenURL ("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    private string MyEscapeURL(string url) {
        return WWW.EscapeURL(url).Replace("+","%20");
    }
    
}
