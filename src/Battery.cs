/// <summary>
/// The event's booster battery: it charges by rate, with the two coefficients of the booster.
/// </summary>
public class Battery {
	public float rate;
	public float coef1;
	public float coef2;
	public float charge;

	public void Init(float rate, float coef1, float coef2) {
		this.rate = rate;
		this.coef1 = coef1;
		this.coef2 = coef2;
		charge = 0;
	}
}
