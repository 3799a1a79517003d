/// <summary>
/// The surface under the player; Player.DetermineSurfaceMaterial sets it and sounds, particle
/// trails and ice handling pick by it.
/// </summary>
public enum SurfaceMaterial {
	None,
	Snow,
	Ice,
	Slate,
	Metal
}
