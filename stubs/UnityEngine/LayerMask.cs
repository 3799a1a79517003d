// Stand-in for UnityEngine.LayerMask (Unity engine): a set of layers as bits, usable as an int.
namespace UnityEngine {
    public struct LayerMask {
        int mask;

        public static implicit operator int(LayerMask m) {
            return m.mask;
        }

        public static implicit operator LayerMask(int bits) {
            LayerMask m;
            m.mask = bits;
            return m;
        }
    }
}
