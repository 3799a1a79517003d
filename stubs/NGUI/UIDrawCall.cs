// Stand-in for NGUI's UIDrawCall (NGUI 3.x): only its Clipping enum; values count from 0 with no gaps.
public class UIDrawCall {
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}
