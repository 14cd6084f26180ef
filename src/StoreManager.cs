/// <summary>
/// The store's choices: the shoes' sprite index selected, 0 until one is bought.
/// </summary>
public class StoreManager {
	static int indSpriteShoeSelected;

	public static int getIndSpriteShoeSelected() {
		return indSpriteShoeSelected;
	}
}
