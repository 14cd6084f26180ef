/// <summary>
/// Kinds of special effect (booster) the player can switch on.
/// </summary>
public enum SPFXType {
	NONE,
	ARROW,
	STARTER
}
