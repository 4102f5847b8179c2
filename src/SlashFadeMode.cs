/// <summary>
/// Chooses a Square or Linear fade mode, and Square is 0, the default.
/// </summary>
public enum SlashFadeMode{
	Square,
	Linear
}
