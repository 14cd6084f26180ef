// Stand-in for the Perlin noise class of the procedural examples: the game's scripts only declare a field of it.

/// <summary>
/// Perlin noise generator.
/// </summary>
public class Perlin {
}
