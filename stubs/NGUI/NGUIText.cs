// Stand-in for NGUI's NGUIText (NGUI 3.x): only its Alignment enum.
public static class NGUIText {
    public enum Alignment { Left, Center, Right }
}
