// Stand-in for NGUI's UILocalize (NGUI 3.x): sets its label's text to its key's value in the
// current language as it starts, and again each time it is enabled.
using UnityEngine;

public class UILocalize : MonoBehaviour {
    public string key;
    bool mStarted;

    void OnEnable() {
        if (mStarted) OnLocalize();
    }

    void Start() {
        mStarted = true;
        OnLocalize();
    }

    void OnLocalize() {
        GetComponent<UILabel>().text = Localization.Get(key);
    }
}
