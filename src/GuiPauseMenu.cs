/*
 * Drives a horizontally paged menu: MenuPage pages sit in a grid inside a draggable clipped panel,
 * a strip of clickable titles follows the drag, an optional sidebar appears, and list pages are
 * filled from stats, goals, leaderboard scores and credits. Start wires title clicks and calls
 * Initialise. Initialise restores toggles, picks a default page once per game state, refills the
 * four lists with Reset, InsertRow and DisableUnused, and calls ResizePages. ResizePages sizes
 * panels and cells from the UI screen size, snaps to the current page through ChangePage, then
 * lays out titles. Each LateUpdate, PositionTitles reads the panel's x position back into a page
 * index and a fraction through that page, but only when the position has changed since
 * previousMenuPos.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SerializableClasses;

[ExecuteInEditMode]
public class GuiPauseMenu : Singleton<GuiPauseMenu>
{	
	// button to rebuild the pause menu at correct size
	[Button(typeof(GuiPauseMenu), "RefreshMenu")]
	public bool rebuildPauseMenu;
	
	
	/// <summary>
	/// Set by Initialise to whether the game is in the pause state. When true, pages shrink to two
	/// thirds of the screen width and the page panel is shifted right by one sixth of the screen.
	/// </summary>
	public bool withSidebar;
	/// <summary>
	/// Filled by CachePageComponents and sorted by name. A page's list index is its index in the
	/// grid, in the title strip and in currentPage.
	/// </summary>
	public List<MenuPage> menuPages;
	/// <summary>
	/// Gap in UI units that ResizeTitles adds between neighbouring titles, on top of half of each
	/// title's scaled width.
	/// </summary>
	public int titleSpacing = 80;
	
	/// <summary>
	/// When set and playing, PositionTitles deactivates the root of every page that is not visible;
	/// otherwise every root is kept active.
	/// </summary>
	public bool panelHiding = false;
	/// <summary>
	/// When set, PositionTitles slides the title strip so the current title follows the drag.
	/// </summary>
	public bool titleScrolling = false;
	/// <summary>
	/// When set, titles fade with drag progress; otherwise every title alpha is 1.
	/// </summary>
	public bool titleFading = false;
	public bool enableNestedPanels = false;
	
	// animation variables
	public float pageAnimationSpeed = 10;
	
	// ui scroll view vars
	public UIDrawCall.Clipping _clippingType;
	/// <summary>
	/// Setting this copies the clipping mode to the page panel, the title panel and each page panel
	/// that exists. Editing _clippingType directly stores the mode without pushing it to any panel.
	/// </summary>
	public UIDrawCall.Clipping clippingType
	{
		get { return _clippingType; }
		set 
		{ 
			_clippingType = value;
			pauseMenuDragPanel.clipping = value;
			titleContainerPanel.clipping = value; 
			for (int i = 0; i < menuPages.Count; i++)
			{
				if (menuPages[i].panel != null)
				{
					menuPages[i].panel.clipping = value;
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Page panel x seen by the last PositionTitles pass. Code that wants the titles recomputed
	/// resets it to -1.
	/// </summary>
	private float previousMenuPos = -1;
	/// <summary>
	/// Last page applied through the currentPage setter. PositionTitles keeps it in step, so the
	/// setter calls ChangePage only for a real change.
	/// </summary>
	int previousPage = 0;
	
	
	// puts the current page in the inspector for some awesome
	[IntIncAttribute]
	public int _currentPage;
	/// <summary>
	/// The setter clamps to a valid index, so 7 with five pages becomes 4. It moves the panel
	/// through ChangePage only outside play mode; in play mode it only stores the value.
	/// </summary>
	public int currentPage
	{
		get { return _currentPage; }
		set 
		{ 
			value = Mathf.Clamp(value, 0, menuPages.Count-1);
			_currentPage = value;
			if (value != previousPage && !Application.isPlaying)
			{
				previousPage = value;
				ChangePage(value); 
			}
		}
	}
	
	/// <summary>
	/// These flags make Initialise apply each default page only the first time the menu opens in
	/// the pause or menu state. Later openings keep the page the player left.
	/// </summary>
	public bool defaultPagePauseSet;
	public bool defaultPageMenuSet;
	
	public int defaultPagePause;
	public int defaultPageMenu = 1;
	
	// panels
	public UIList stats;
	public UIList goals;
	public UIList scores;
	public UIList credits;
	
	// credits
	[Serializable]
	public class Credit
	{
		public string name;
		[Localize]public string title;
		public string url;
		public bool isTwitterHandle;
	}
	/// <summary>
	/// UpdateCreditList turns each entry into one row: the name as it stands, the title through
	/// Localization, and the url and handle flag passed to the row.
	/// </summary>
	public Credit[] creditData;
	
	// stats page
	[Serializable]
	public class StatRow
	{
		public string variableName;
		[Localize]public string localizedFlag;
		public string suffix;
	}
	/// <summary>
	/// variableName must name a public property of StatProfile that returns an int. UpdateStatList
	/// reads it by reflection and unboxes it with an int cast, so an unknown name or another type
	/// throws.
	/// </summary>
	public StatRow[] statsToUse;
	
	//touch simulation variables
	private Vector3 touchStartPosition; // screen space position of touches to change pages
	/// <summary>
	/// Set the first frame a held press moves further along one axis than the other, and cleared on
	/// release, so page depths change once per press.
	/// </summary>
	private bool touchActive;
	
	// settings toggles
	public UIToggle soundFX;
	public UIToggle placeholderSFX;
	public UIToggle music;
	public UIToggle icloudToggle;
	/// <summary>
	/// Initialise shows this only when the binding reports a document store.
	/// </summary>
	public GameObject icloudObject;
	public UITable settingsTable;

	// panels
	public UIPanel sidebarPanel;
	public UIPanel pauseMenuDragPanel;
	public UIPanel titleContainerPanel;

	
	public Transform sidebarTrans;
	public Transform contentTrans;
	public Transform titlePanelTrans;
	public Transform titleContainerTrans;
	public Transform pauseMenuDragPanelTran;
	public UIGrid pauseMenuPageGrid;
	
	public UIScrollView horzScrollView;
	
	
	// goals
	public UITable goalTable;
	public UILabel goalLevelLabel;
	/// <summary>
	/// UpdateGoalList darkens one star per completed goal and dims the rest.
	/// </summary>
	public UISprite[] goalLevelStars = new UISprite[3];
	public GameObject goalMessage; // great work message
	public GameObject goalMedal; // medal on level up plate
	public GameObject goalListButton;
	
	
	// score list
	public GameObject scoreMessage;
	public Transform scoreMessageTrans;
	public UILabel scoreMessageLabel;
	/// <summary>
	/// These three fields are localization keys. UpdateScoreList picks one when the score list
	/// cannot be shown.
	/// </summary>
	[Localize]public string gcMsgSignIn;
	[Localize]public string gcMsgCompleteRun;
	[Localize]public string gcMsgNoScore;
	public GameObject signInButton;
	public GameObject showGCButtons;
	public GameObject listContainer;
	
	/// <summary>
	/// OnEnable runs before Start on the first activation. This flag keeps OnEnable from calling
	/// Initialise until Start has wired the listeners and run it once.
	/// </summary>
	bool started;
	
	void OnEnable()
	{
		if (started)
		{
			Initialise();
		}
	}
	
	/// <summary>
	/// Listeners are wired before Initialise. Setting started last makes every later enable refresh
	/// the menu.
	/// </summary>
	void Start ()
	{
		ConnectEventListeners();
		Initialise();
		
		//start started check
		started = true;
	}
	
	void Initialise()
	{
		// Toggles mirror the audio and cloud settings each time the menu opens.
		soundFX.value = Singleton<AudioManager>.Instance.soundOn;
		music.value = Singleton<AudioManager>.Instance.musicOn;

		// Sidebar layout is used only when the menu opens from the pause state. This must be set
		// before UpdateGoalList and ResizePages below, which read it.
		withSidebar = Singleton<GameStateManager>.Instance.currentGameState == GameState.Pause;
		
		icloudObject.SetActive(iCloudBinding.documentStoreAvailable());
		icloudToggle.value = Singleton<iCloudSyncManager>.Instance.useCloud;
		
		// Writes the backing field so the setter's ChangePage is skipped. ResizePages applies the
		// page later with the new sizes.
		if (!defaultPagePauseSet && Singleton<GameStateManager>.Instance.currentGameState == GameState.Pause)
		{
			_currentPage = defaultPagePause;
			defaultPagePauseSet = true;
		}
		else if (!defaultPageMenuSet && Singleton<GameStateManager>.Instance.currentGameState == GameState.Menu)
		{
			_currentPage = defaultPageMenu;
			defaultPageMenuSet = true;
		}
		
		
		// After the table lays out its rows, each row position is rounded to whole units.
		settingsTable.Reposition();
		foreach (Transform child in settingsTable.GetChildList())
		{
			child.localPosition = NGUITools.Round(child.localPosition);
		}
		
		// make sure the page gets resposned at some point
		previousMenuPos = -1;

		// Lists are filled before ResizePages, which then sizes containers, repositions the grid
		// and updates goal label widths.
		UpdateGoalList();
		UpdateStatList();
		UpdateScoreList();		
		UpdateCreditList();
		
		ResizePages(Singleton<GUIManager>.Instance.screenSizeUI);	
	}
	
	/// <summary>
	/// Decides once per press whether a drag is mostly horizontal or vertical, and sets the depth
	/// of every fully cached page container to match.
	/// </summary>
	void Update ()
	{
		// just in case
		int pageCount = menuPages.Count;
				
		if (Input.GetMouseButtonDown(0))
		{
			//cache the position of the touch
			touchStartPosition = Input.mousePosition;

		}
		
		if (Input.GetMouseButton(0) && !touchActive)
		{
			//calculate delta of touch
			Vector3 touchEndPosition = Input.mousePosition;
			Vector3 delta = touchEndPosition - touchStartPosition;

			//check that it is longer one way than the other
			if (Mathf.Abs(delta.x) == Mathf.Abs(delta.y))
			{
				return;
			}

			//mask sides of pages
			int newDepth = Mathf.Abs(delta.x) > Mathf.Abs(delta.y) ? 1 : -1;
			touchActive = true;
			for (int i=0; i<pageCount; i++)
			{
				if (menuPages[i].containerWidget != null && menuPages[i].panel != null && menuPages[i].panelTrans != null)
				{
					menuPages[i].containerWidget.depth = newDepth;
				}						
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			touchActive = false;
		}
	}
	
	void LateUpdate()
	{
		// Running in LateUpdate lets the titles use the panel position after the scroll view and
		// spring have moved it this frame.
		PositionTitles();
	}
	
	/// <summary>
	/// Page order, and so every page index, comes from the pages' GameObject names under a
	/// culture-aware string comparison.
	/// </summary>
	public static int SortByName(MenuPage a, MenuPage b)
	{
		return string.Compare(a.name, b.name);
	}
	
	/// <summary>
	/// Editor button action. It recollects pages and rebuilds the lists and layout, without
	/// touching toggles or default pages.
	/// </summary>
	public void RefreshMenu()
	{
		CachePageComponents();
		
		// force the postion update for the titles
		previousMenuPos = -1;
		
		UpdateGoalList();
		UpdateStatList();
		UpdateScoreList();		
		UpdateCreditList();
		
		// resize the pages
		ResizePages(Singleton<GUIManager>.Instance.screenSizeUI);	
	}
	
	public void CachePageComponents()
	{
		// Expects a child named Pages under the page panel. A child without a MenuPage is logged
		// and skipped, so it takes no index.
		Transform pageContainer = pauseMenuDragPanelTran.Find("Pages");
		
		menuPages = new List<MenuPage>();		
		for (int i=0; i<pageContainer.childCount; i++)
		{
			MenuPage menuPage = pageContainer.GetChild(i).GetComponent<MenuPage>();
			if (menuPage != null)
			{
				menuPage.CacheComponents();
				menuPages.Add(menuPage);
			}
			else
			{
				Debug.LogWarning("Could not find MenuPage component for " + pageContainer.GetChild(i).gameObject.name);
			}
		}
		
		//sort the pages by name
		menuPages.Sort(new Comparison<MenuPage>(SortByName));		
		
		ConnectEventListeners();
	}
	
	public void ConnectEventListeners()
	{
		for (int i=0; i<menuPages.Count; i++)
		{
			// title clicking
			UIEventListener.Get(menuPages[i].titleTransform.gameObject).onClick += TitleClick;
		}
	}
	
	/// <summary>
	/// Finds the page whose title was clicked and springs the page panel to the x that ChangePage
	/// would use. With a 1200-wide screen and the sidebar on, cellWidth is 800, so page 2 targets
	/// -1600 + 200 = -1400.
	/// </summary>
	void TitleClick(GameObject go)
	{
		bool found = false;
		int index = 0;
		int childCount = menuPages.Count;
		for (int i= 0; i<childCount; i++)
		{
			if (go.transform == menuPages[i].titleTransform)
			{
				found = true;
				index = i;
				break;
			}
		}
		if (found)
		{
			Singleton<AudioManager>.Instance.PlaySound ("UI Tap");
			float xOffset = 0;
			if (withSidebar)
			{
				xOffset = Singleton<GUIManager>.Instance.screenSizeUI.x / 6;
			}
			Vector3 target = new Vector3(-index * pauseMenuPageGrid.cellWidth + xOffset, 0, 0);
			// The page index is not set here; PositionTitles derives it from the panel position as
			// the spring moves it.
			SpringPanel.Begin(pauseMenuDragPanel.gameObject, target, pageAnimationSpeed);
		}
	}
	
	/// <summary>
	/// Snaps without animation by moving the clip offset and the panel position by opposite
	/// amounts, so the chosen page lands inside the clip region. The 0.1 nudge keeps
	/// PositionTitles' truncating division on this page: page 2 at width 800 reads back as 1600.1 /
	/// 800, which truncates to 2.
	/// </summary>
	public void ChangePage(int page)
	{
		// change variable
		_currentPage = page;
		
		float screenWidth = Singleton<GUIManager>.Instance.screenSizeUI.x;
		float offset = 0;
		
		if (withSidebar)
		{
			// The sidebar takes a third of the screen, so pages start half of that, one sixth of
			// the screen, to the right.
			offset = screenWidth * (1f / 3f) / 2;
			screenWidth *= 2f/3f;
		}
		
		pauseMenuDragPanel.clipOffset = Vector2.right * (page * screenWidth - 0.1f);
		pauseMenuDragPanelTran.localPosition = Vector3.right * (offset - page * screenWidth - 0.1f);
		
		// update page
		previousMenuPos = -1;
	}
	
	public void ResizePages(Vector2 screenSize)
	{
		// new sidebar positions based on screensize
		Vector2 pageSize = screenSize;
		// Every page container is two thirds of the screen wide, with or without the sidebar; only
		// the grid cells and clip regions use pageSize.
		Vector2 sidebarSize = screenSize;
		sidebarSize.x *= (2f/3f);
		
		// make it so the page fits next to the sidebar
		if (withSidebar)
		{
			pageSize.x *= (2f/3f);
			
			// set the panel to take up the whole screen
			sidebarPanel.baseClipRegion = new Vector4(0, 0, Singleton<GUIManager>.Instance.screenSizeUI.x, Singleton<GUIManager>.Instance.screenSizeUI.y);
			sidebarPanel.clipOffset = Vector2.zero;
		}

		sidebarPanel.gameObject.SetActive(withSidebar);
				
		pauseMenuDragPanel.baseClipRegion = new Vector4(0, 0, pageSize.x, pageSize.y);
		// The title strip keeps a clip height of 200 whatever the screen height.
		titleContainerPanel.baseClipRegion = new Vector4(0, 0, pageSize.x, 200); // same every aspect ratio
		
		// set the cell size correctly
		pauseMenuPageGrid.cellWidth = pageSize.x;
		pauseMenuPageGrid.cellHeight = pageSize.y;
		
		for (int i=0; i<menuPages.Count; i++)
		{
			// set the container size correctly
			if (menuPages[i].containerWidget != null)
			{
				menuPages[i].containerWidget.width = (int)sidebarSize.x;
				menuPages[i].containerWidget.height = (int)pageSize.y;
			}			
			
			// set the panel size and position correctly
			if (menuPages[i].hasPanel)
			{
				// Pages with their own panel reserve 100 units at the top. A page height of 768
				// puts the panel at y 334 and gives a clip height of 668.
				int panelTitleSpace = 100;
				
				if (menuPages[i].panelTrans != null)
				{
					menuPages[i].panelTrans.localPosition = new Vector3(0, pageSize.y / 2 - panelTitleSpace / 2, 0);						
				}
				
				if (menuPages[i].panel != null)
				{
					menuPages[i].panel.baseClipRegion = new Vector4(0, -pageSize.y / 2, pageSize.x, pageSize.y - panelTitleSpace);
					menuPages[i].panel.clipOffset = new Vector2(0, 10);
				}
					
			}		
		}
		
		// update current page grid positions
		ChangePage(currentPage);	
		
		// rebuild the grid to counter for any screen resizes
		pauseMenuPageGrid.Reposition();
		
		// item page checks to make sure labels lie properly
		goals.UpdateLabelWidths();
		
		// shitty NGUI 2.6 stuff
		pauseMenuDragPanel.widgetsAreStatic = false;
		// Anchors of the page panel, the sidebar and every page panel are set to update only on
		// enable. Draw calls are then rebuilt and the panels refreshed by hand. widgetsAreStatic
		// is lifted for the rebuild and restored afterwards.
		for (int i=0; i<pauseMenuDragPanel.widgets.Count; i++)
		{
			pauseMenuDragPanel.widgets[i].updateAnchors = UIRect.AnchorUpdate.OnEnable;
		}
		for (int i=0; i<sidebarPanel.widgets.Count; i++)
		{
			sidebarPanel.widgets[i].updateAnchors = UIRect.AnchorUpdate.OnEnable;
		}
		for (int p=0; p<menuPages.Count; p++)
		{
			if (menuPages[p].panel != null)
			{
				for (int i=0; i<menuPages[p].panel.widgets.Count; i++)
				{
					menuPages[p].panel.widgets[i].updateAnchors = UIRect.AnchorUpdate.OnEnable;
				}
			}
		}
		
		// do it manually!
		pauseMenuDragPanel.RebuildAllDrawCalls();
		sidebarPanel.RebuildAllDrawCalls();
		
		pauseMenuDragPanel.Refresh();
		sidebarPanel.Refresh();

		pauseMenuDragPanel.widgetsAreStatic = true;

		
		// Titles are laid out after the page sizes are known. They are placed at once because
		// ChangePage reset previousMenuPos.
		ResizeTitles();
		PositionTitles();
	}	
	
	/// <summary>
	/// Places titles left to right, one title's scaled half-width plus titleSpacing plus the next
	/// half-width apart, and stores in each page the distance to the next title's centre. The last
	/// page's spacing is left as it was. With widths 200 and 300, scale 1 and spacing 80, title 0
	/// sits at 0 and title 1 at 100 + 80 + 150 = 330, so page 0's spacing is 330.
	/// </summary>
	void ResizeTitles()
	{
		Vector3 titlePos = Vector3.zero;
		for (int i=0; i<menuPages.Count; i++)
		{	
			if (i > 0)
			{
				titlePos.x += titleSpacing + menuPages[i].titleLabel.width / 2 * menuPages[i].titleLabel.cachedTransform.localScale.x;
				menuPages[i-1].spacingToNextTitle = titlePos.x - menuPages[i-1].titleTransform.localPosition.x;
			}
			menuPages[i].titleTransform.localPosition = titlePos;

			titlePos.x += menuPages[i].titleLabel.width / 2 * menuPages[i].titleLabel.cachedTransform.localScale.x;
			
			menuPages[i].ScaleCollider();
		}
	}
	
	void PositionTitles()
	{
		// hide the gameobject if the gui is not active
		if (gameObject.activeSelf)
		{
			if (pauseMenuDragPanelTran.localPosition.x != previousMenuPos)
			{
				// using absolute value to calculate the current 'page' on the virtual field 
				float clipOffset = pauseMenuDragPanelTran.localPosition.x;
				if (withSidebar)
				{
					clipOffset -= Singleton<GUIManager>.Instance.screenSizeUI.x / 6;
				}
				clipOffset = -clipOffset;
				// The backing field is written directly because the setter could call ChangePage
				// and snap the panel mid-drag. Matching previousPage keeps a later editor set of
				// the same page from snapping.
				_currentPage = (int)(clipOffset / pauseMenuPageGrid.cellWidth); // set the backing field
				previousPage = currentPage;
				
				// percentage through the page, 0 - 1					
				float percentThroughPage = (clipOffset % pauseMenuPageGrid.cellWidth) / pauseMenuPageGrid.cellWidth;
				
				float xTitlePos = 0;
				
				// loop through pages
				int count = menuPages.Count;
				for (int i = 0; i < count; i++)
				{
					// The current page stays visible until it is 95% scrolled past, and the next
					// page becomes visible once the scroll is 5% in. At 0.5, pages 2 and 3 are
					// both visible.
					if (i == currentPage && percentThroughPage < 0.95f)
					{
						menuPages[i].visible = true;
					}
					else if (i == currentPage + 1 && percentThroughPage > 0.05f)
					{
						menuPages[i].visible = true;
					}
					else
					{
						menuPages[i].visible = false;
					}
				
					if (panelHiding && Application.isPlaying)
					{
						menuPages[i].rootTransform.gameObject.SetActive(menuPages[i].visible);
					}
					else
					{
						menuPages[i].rootTransform.gameObject.SetActive(true);
					}
					
					// set the page panels to be active during transitions to prevent weird behaviour
					if (enableNestedPanels && menuPages[i].visible && menuPages[i].panel != null)
					{
						menuPages[i].panel.gameObject.SetActive(true);
					}
					else if (!enableNestedPanels && menuPages[i].panel != null)
					{
						menuPages[i].panel.gameObject.SetActive(false);
					}
					else if (menuPages[i].panel != null)
					{
						menuPages[i].panel.gameObject.SetActive(true);
					}
				
					// Summing the spacings of the pages before the current one gives the strip
					// position of the current title.
					if (i < currentPage)
					{
						xTitlePos += menuPages[i].spacingToNextTitle;
					}
					
					if (titleFading)
					{
					// title fading
						float titleFadeMax = i == currentPage ? 1f : 0.15f;
						float titleFadeAmount = 0;
						
						if (i == currentPage)
						{
							titleFadeAmount = 0.85f;
						}
						else if (i == currentPage + 1)
						{
							titleFadeAmount = -0.85f;
						}
						
						float alpha = titleFadeMax - titleFadeAmount * percentThroughPage;
						menuPages[i].titleLabel.alpha = alpha;
					}
					else
					{
						menuPages[i].titleLabel.alpha = 1;
					}
				}
				
				// Adding the current spacing scaled by progress makes the strip glide between
				// titles instead of jumping at page boundaries.
				float xPosExtra = (currentPage >= 0 && currentPage < menuPages.Count) ? menuPages[currentPage].spacingToNextTitle * percentThroughPage : 0;
				
				Vector2 sizeToUse = Singleton<GUIManager>.Instance.screenSizeUI;
				
				if (withSidebar)
				{
					sizeToUse.x *= (2f/3f);
				}
				else
				{
					// With no sidebar the x size is zero, so only the sidebar layout shifts the
					// strip by a quarter of the page width.
					sizeToUse.x = 0;
				}
				
				if (titleScrolling)
				{
					// Clip offset and strip position move by opposite amounts, as in ChangePage,
					// so the clip window follows the current title while the strip scrolls beneath
					// it.
					titleContainerPanel.clipOffset = Vector2.right * (xTitlePos + xPosExtra);
					titlePanelTrans.localPosition = new Vector3(sizeToUse.x/4 - xTitlePos - xPosExtra, sizeToUse.y/2 - 60, 0);
				}				
				
				previousMenuPos = pauseMenuDragPanelTran.localPosition.x;
			}
		}
	}
	
	public void UpdateStatList()
	{		
		stats.Reset();
		
		for (int i=0; i<statsToUse.Length; i++)
		{
			// Values are grouped by the current culture, so 12345 shows as 12,345 in an English
			// culture, followed by the row's suffix.
			int statValue = (int)typeof(StatProfile).GetProperty(statsToUse[i].variableName).GetValue(Singleton<StatsManager>.Instance.statsProfile, null);
			stats.InsertRow(Localization.Get(statsToUse[i].localizedFlag), string.Format("{0}{1}", statValue.ToString("n0", LocalisationManager.currentCulture), statsToUse[i].suffix), false);
		}
		stats.DisableUnused();
	}
	
	/// <summary>
	/// Shows a message instead of the list when there are no scores or the service is inactive.
	/// Inactive shows sign-in text, with the sign-in button only if consent was not given.
	/// Otherwise a best distance of zero or less asks for a run, and anything else shows the
	/// no-score text.
	/// </summary>
	public void UpdateScoreList()
	{
		scores.Reset();
		
		if (Singleton<GCManager>.Instance.scores == null || Singleton<GCManager>.Instance.scores.Count <= 0 || !Singleton<GCManager>.Instance.isGameCenterActive)
		{
			// no scores or not signed to gamecenter
			scoreMessage.SetActive(true);
			listContainer.SetActive(false);
			if (!Singleton<GCManager>.Instance.isGameCenterActive)
			{
				scoreMessageLabel.text = Localization.Get(gcMsgSignIn);
				signInButton.SetActive(!Singleton<GCManager>.Instance.playerConsentGiven);
				showGCButtons.SetActive(false);
			}
			else if (Singleton<StatsManager>.Instance.statsProfile.bestDistance <= 0)
			{
				scoreMessageLabel.text = Localization.Get(gcMsgCompleteRun);
				signInButton.SetActive(false);
				showGCButtons.SetActive(true);
			}
			else
			{
				scoreMessageLabel.text = Localization.Get(gcMsgNoScore);
				signInButton.SetActive(false);
				showGCButtons.SetActive(true);
			}
			
			scores.DisableUnused();
		}
		else
		{
			// there are scores
			scoreMessage.SetActive(false);
			showGCButtons.SetActive(true);
			listContainer.SetActive(true);
			signInButton.SetActive(false);
			
			// Rows are numbered from 1 in list order. A matching friend gives the name and either
			// the photo or the default avatar; otherwise the score's alias is used and no image is
			// set.
			for (int i=0; i<Singleton<GCManager>.Instance.scores.Count; i++)
			{
				// lookup friend profile
				GameCenterPlayer player = Singleton<GCManager>.Instance.FindFriendWithId(Singleton<GCManager>.Instance.scores[i].playerId);
				
				int scoreValue = (int)Singleton<GCManager>.Instance.scores[i].value;
				string score = scoreValue.ToString("n0", LocalisationManager.currentCulture);
				string playerName = string.Format("{0}. {1}", (i + 1), player != null ? player.displayName : Singleton<GCManager>.Instance.scores[i].alias);
				
				UIRow row = scores.InsertRow(playerName, score, false);
				if (player != null && player.hasProfilePhoto)
				{
					row.image = player.profilePhoto;
				}
				else if (player != null)
				{
					row.image = Singleton<GCManager>.Instance.defaultAvatar;
				}
			}
			
			scores.DisableUnused();
		}
	}
	
	/// <summary>
	/// When all goals are complete, the rows and stars are hidden, the empty message is shown, and
	/// the list button appears only for the Press list type. Otherwise three rows come from the
	/// current goal level, a null goal shows as missing and incomplete, and stars get alpha 0.8 per
	/// completed goal and 0.2 for the rest.
	/// </summary>
	public void UpdateGoalList()
	{
		int starsOnLevel = 0;
		
		goals.Reset();
		
		float width = Singleton<GUIManager>.Instance.screenSizeUI.x;
		if (withSidebar)
		{
			width *= (2f/3f);
		}
		
		if (Singleton<GoalManager>.Instance.goalsComplete)
		{
			// no more goals, finished game
			goals.ShowRows(false);
			for (int i=0; i<goalLevelStars.Length; i++)
			{
				goalLevelStars[i].gameObject.SetActive(false);
			}

			if (goals.emptyMessage != null)
			{
				goals.emptyMessage.SetActive(true);
			}

			goalListButton.SetActive(Singleton<GoalManager>.Instance.goalListType == GoalManager.GoalListType.Press);
		}
		else
		{			
			goals.ShowRows(true);

			if (goals.emptyMessage != null)
			{
				goals.emptyMessage.SetActive(false);
			}

			goalListButton.SetActive(false);
			
			// Reads goals 0 to 2, so the current goal level must hold at least three entries.
			for (int i=0; i<3; i++)
			{
				Goal theGoal = Singleton<GoalManager>.Instance.goalsComplete ? null : Singleton<GoalManager>.Instance.currentGoalLevel.goals[i];
				string goalDesc = theGoal != null ? theGoal.ToString() : "Goal Missing";
				bool goalComplete = theGoal != null ? theGoal.complete : false;
				if (goalComplete)
				{
					starsOnLevel++;
				}
				goals.InsertRow(goalDesc, goalComplete);
			}

			for (int i=0; i<goalLevelStars.Length; i++)
			{
				goalLevelStars[i].gameObject.SetActive(true);
				if (i < starsOnLevel)
				{
					goalLevelStars[i].color = new Color(0, 0, 0, 0.8f);
				}
				else
				{
					goalLevelStars[i].color = new Color(0, 0, 0, 0.2f);
				}
			}
		}
		
		// The medal is hidden on level index 0; the label shows the level counted from 1.
		goalMedal.SetActive(Singleton<GoalManager>.Instance.currentLevel != 0);
		
		goalLevelLabel.text = string.Format(Localization.Get("level_number"), Singleton<GoalManager>.Instance.currentLevel+1);
		// great work mesage
		if (starsOnLevel >= 3)
		{
			goalLevelLabel.text += "*";
			goalMessage.SetActive(true);
		}
		else
		{
			goalMessage.SetActive(false);
		}
		
		goals.DisableUnused();
	}	

	public void UpdateCreditList()
	{
		credits.Reset();
		
		for (int i=0; i<creditData.Length; i++)
		{
			string rowName = creditData[i].name;
			
			credits.InsertRow(rowName, Localization.Get(creditData[i].title), false, creditData[i].url, creditData[i].isTwitterHandle);
		}
		
		credits.DisableUnused();		
	}
}
