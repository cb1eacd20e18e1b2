using System;

namespace Fentato.MathExtensions
{
	/// <summary>
	/// Functions of a portion t in 0..1, indexed by (int)RCurve. Each gives 0 at t = 0 and 1 at
	/// t = 1; Elastic overshoots 1 on the way.
	/// </summary>
	public static class RelationCurve
	{
		private const double SigmoidSteepness = 12;

		public static readonly Func<double, double>[] Fn =
		{
			t => t,
			t => 1 - Math.Cos(t * Math.PI / 2),
			t => Math.Sin(t * Math.PI / 2),
			t => (1 - Math.Cos(t * Math.PI)) / 2,
			t => t <= 0 ? 0 : Math.Pow(2, (10 * t) - 10),
			t => t < 0.5
				? (1 - Math.Sqrt(1 - (4 * t * t))) / 2
				: (1 + Math.Sqrt(1 - Math.Pow((2 * t) - 2, 2))) / 2,
			t => 1 - Math.Pow(1 - t, 4),
			t => t <= 0 ? 0 : t >= 1 ? 1 : (Math.Pow(2, -10 * t) * Math.Sin(((10 * t) - 0.75) * (2 * Math.PI / 3))) + 1,
			t => Math.Log10(1 + (9 * t)),
			t => (Logistic(t) - Logistic(0)) / (Logistic(1) - Logistic(0)),
			t => 1 - ((1 - t) * (1 - t)),
		};

		private static double Logistic(double t) => 1 / (1 + Math.Exp(-SigmoidSteepness * (t - 0.5)));
	}
}
