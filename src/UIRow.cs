using UnityEngine;

/// <summary>
/// One row of a UIList, made from the list's row prefab: a caption label, a value label, an
/// optional avatar ("Image", a UITexture) and an optional "Complete" mark. A row with a url opens
/// it when tapped.
/// </summary>
public class UIRow {

	public GameObject obj;
	public UILabel caption;
	public UILabel value;
	public UITexture imageTexture;
	public GameObject completeMark;
	public string url;

	private Texture2D mImage;

	public UIRow(GameObject obj) {
		this.obj = obj;
		UILabel[] labels = obj.GetComponentsInChildren<UILabel>(true);
		caption = labels[0];
		value = labels.Length > 1 ? labels[1] : null;
		Transform imageTrans = obj.transform.Find("Image");
		imageTexture = imageTrans != null ? imageTrans.GetComponent<UITexture>() : null;
		Transform completeTrans = obj.transform.Find("Complete");
		completeMark = completeTrans != null ? completeTrans.gameObject : null;
		UIEventListener.Get(obj).onClick += OnClick;
	}

	// The avatar shows only while an image is set.
	public Texture2D image {
		get { return mImage; }
		set {
			mImage = value;
			if (imageTexture != null) {
				imageTexture.mainTexture = value;
				imageTexture.gameObject.SetActive(value != null);
			}
		}
	}

	private void OnClick(GameObject go) {
		if (!string.IsNullOrEmpty(url)) {
			Application.OpenURL(url);
		}
	}
}
