// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be switched on and off.
namespace UnityEngine {
    public class Behaviour : Component {
        bool isEnabled = true;

        // A script gets OnEnable or OnDisable when this changes on an active object.
        public bool enabled {
            get { return isEnabled; }
            set {
                if (isEnabled == value) {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour) {
                    ((MonoBehaviour)this).Refresh();
                }
            }
        }
    }
}
