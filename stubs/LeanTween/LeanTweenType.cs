// Stand-in for LeanTween's LeanTweenType (LeanTween 2.x): the ease types the game uses.
public enum LeanTweenType {
    linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInOutCubic, easeInOutSine, easeOutExpo,
    easeInBack, easeOutBack, easeOutElastic
}
