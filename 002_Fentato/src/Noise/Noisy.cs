namespace Fentato.Noise
{
	/// <summary>
	/// Smooth coherent noise: nearby points give nearby values, all within -1..1.
	/// </summary>
	public interface Noisy
	{
		double Evaluate(double x, double y);

		double Evaluate(double x, double y, double z);
	}
}
