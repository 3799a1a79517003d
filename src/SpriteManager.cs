using UnityEngine;

/// <summary>
/// Owns the batched sprite sheets; SpriteInstance.sheetNumber indexes them (the shadows use
/// sheet 2 by default).
/// </summary>
public class SpriteManager : Singleton<SpriteManager> {

	public SpriteController[] sheets;
}
