// Stand-in for the Vectrosity plug-in: the game's scripts only declare VectorLine fields.

/// <summary>
/// A drawn line.
/// </summary>
public class VectorLine {
}
