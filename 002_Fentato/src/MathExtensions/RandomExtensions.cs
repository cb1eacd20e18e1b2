using System;
using System.Linq;

namespace Fentato.MathExtensions
{
	public static class RandomExtensions
	{
		/// <summary>
		/// easeFunction receives a uniform value in [0,1), and the result is min + eased × range.
		/// </summary>
		public static double NextEased(this Random random, double min, double max, Func<double, double> easeFunction)
		{
			double range = max - min;
			return easeFunction(random.NextDouble()) * range + min;
		}

		public static double Next(this Random random, double min, double max)
		{
			var range = max - min;
			return random.NextDouble() * range + min;
		}

		/// <summary>
		/// Box-Muller transform: one normal variate from two uniforms.
		/// </summary>
		public static double NextGaussian(this Random random, double mean = 0, double standardDeviation = 1)
		{
			// https://stackoverflow.com/questions/218060/random-gaussian-variables Box Muller
			double u1 = 1.0 - random.NextDouble();
			double u2 = 1.0 - random.NextDouble();
			double randStdNormal = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Sin(2.0 * Math.PI * u2);
			return mean + (standardDeviation * randStdNormal);
		}

		public static double[] NextSphere(this Random random, double radius, int dimensions = 3)
		{
			// https://stackoverflow.com/questions/4044038/uniform-n-dimensional-random-sphere-sampling
			// https://stackoverflow.com/questions/7050186/find-radius-of-an-n-dimensional-sphere
			// https://en.wikipedia.org/wiki/N-sphere#Generating_uniformly_distributed_random_points_on_the_surface_of_the_unit_n-sphere
			double[] result = new double[dimensions];

			// 1. Generate n normally distributed random variates with mean 0 and variance 1
			double[] normal = new double[dimensions];
			double uniform = random.NextDouble();
			for (int i = 0; i < dimensions; i++)
			{
				normal[i] = random.NextGaussian(0, 1);
			}

			// 2. Scale these points by a factor r, where r is a 0..1 uniformly distributed random variate and k is the dimension of the hypersphere.
			var y = radius * Math.Pow(uniform, 1.0 / dimensions);

			// 3. Scale each to the n-dimensioned sphere via dividing!
			var sum = normal.Select(x => x * x).Sum();
			var length = Math.Sqrt(sum);
			// Dividing by the length puts the Gaussian direction on the unit sphere before scaling
			// it to y.
			var scalar = y / length;
			for (int i = 0; i < dimensions; i++)
			{
				result[i] = scalar * normal[i];
			}

			return result;
		}
	}
}
