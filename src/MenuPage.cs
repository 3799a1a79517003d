/*
 * Holds one pause-menu page and its title. CacheComponents, run from an inspector button, finds
 * the page's container and optional draggable panel by child name, and its title label under the
 * GuiPauseMenu's title container by the page object's own name. ScaleCollider relies on that
 * cached title transform and label. LocalisedString pairs an id with text marked for localisation.
 */
using UnityEngine;

[System.Serializable]
public class LocalisedString
{
	public string id;

	[Localize]
	public string text;
}

public class MenuPage : MonoBehaviour
{
	// -- Editor only things
	public string pageTitle;
	public bool visible;

	[Button(typeof(MenuPage), "CacheComponents")]
	public bool cacheComponents;

	// -- Cached stuff 
	public Transform rootTransform;
	public Transform titleTransform;
	public UIWidget containerWidget; // Base widget of the page

	// Assign in editor
	public UILabel titleLabel;
	public float spacingToNextTitle;
	// --

	// -- Optional
	public bool hasPanel;

	[ShowIfBool("hasPanel", true)]
	public UIPanel panel; // Optional - Only assign if hasPanel is true

	[ShowIfBool("hasPanel", true)]
	public Transform panelTrans; // Optional - Only assign if hasPanel is true

	[ShowIfBool("hasPanel", true)]
	public UIScrollView vertScrollView; // Optional - Only assign if hasPanel is true


	public void CacheComponents()
	{
		rootTransform = transform;

		// A missing child only logs a warning, and the previously cached widget stays in place.
		if (rootTransform.Find("3 Container") == null)
		{
			Debug.LogWarning("Could not locate container widget for " + rootTransform.gameObject.name);
		}
		else
		{
			containerWidget = rootTransform.Find("3 Container").GetComponent<UIWidget>();
		}

		titleTransform = Singleton<GuiPauseMenu>.Instance.titleContainerTrans.Find(rootTransform.gameObject.name);

		if (titleTransform == null)
		{
			Debug.LogWarning(string.Format("This page ({0}) is missing a title transform. Assign in inspector", this.gameObject.name));
		}
		else
		{
			titleLabel = titleTransform.GetComponent<UILabel>();
		}

		// titleLabel can still hold an inspector-assigned label when no title transform was found,
		// so the title text is still copied.
		if (titleLabel != null)
		{
			pageTitle = titleLabel.text;
		}

		panelTrans = rootTransform.Find("2 Draggable Panel");
		if (panelTrans != null)
		{
			hasPanel = true;
			panel = panelTrans.GetComponent<UIPanel>();
			vertScrollView = panelTrans.GetComponent<UIScrollView>();
		}
		else
		{
			hasPanel = false;
		}
	}

	public void ScaleCollider()
	{
		BoxCollider collider = titleTransform.GetComponent<BoxCollider>();
		if (collider == null)
		{
			Debug.LogWarning("Could not locate title collider for " + rootTransform.gameObject.name);
		}
		else
		{
			// Spacing is divided by the label's x scale to express it in the label's local units;
			// for example, a spacing of 40 at scale 2 adds 20 to the width. Height is fixed at
			// 100.
			collider.size = new Vector2(titleLabel.width + (Singleton<GuiPauseMenu>.Instance.titleSpacing / titleLabel.cachedTransform.localScale.x), 100);
		}
	}
}
