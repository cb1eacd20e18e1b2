namespace Fentato.MathExtensions
{
	/// <summary>
	/// Shapes of a change over time. RelationCurve.Fn holds each one's function, at the same index.
	/// </summary>
	public enum RCurve
	{
		Linear,
		SineIn,
		SineOut,
		SineEaseInEaseOut,
		ExpoIn,
		CircInOut,
		EaseOutQuart,
		Elastic,
		Logarithmic,
		Sigmoid,
		ParaAbruptUp
	}
}
