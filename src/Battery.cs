/// <summary>
/// The event's booster battery: its charge rate and the two coefficients of the booster.
/// </summary>
public class Battery {
	public float rate;
	public float coef1;
	public float coef2;

	public void Init(float rate, float coef1, float coef2) {
		this.rate = rate;
		this.coef1 = coef1;
		this.coef2 = coef2;
	}
}
