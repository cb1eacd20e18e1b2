using System;

namespace Fentato.Noise
{
	/// <summary>
	/// Gradient noise on a simplex lattice (triangles in 2D, tetrahedra in 3D). Each lattice
	/// corner gets a gradient picked by hashing its coordinates with the seed, and adds a smooth
	/// bump that falls to zero before the next corners, so the same seed always gives the same
	/// field and one unit is roughly one feature.
	/// </summary>
	public class OpenSimplexNoise : Noisy
	{
		// Skewing turns the triangle and tetrahedron lattices into square and cube grids, and
		// unskewing turns them back.
		private static readonly double Skew2 = (Math.Sqrt(3) - 1) / 2;
		private static readonly double Unskew2 = (3 - Math.Sqrt(3)) / 6;
		private const double Skew3 = 1.0 / 3;
		private const double Unskew3 = 1.0 / 6;

		// A corner's bump reaches zero at this squared distance, which is no further than the
		// far side of every simplex that holds the corner.
		private const double Reach = 0.5;

		// Bring the sums to about -1..1; the result is clamped to that range as well.
		private const double Scale2 = 99;
		private const double Scale3 = 76;

		private static readonly double[] Gradients2 = MakeGradients2();

		// The twelve directions from a cube's centre to the middles of its edges.
		private static readonly double[] Gradients3 =
		{
			1, 1, 0, -1, 1, 0, 1, -1, 0, -1, -1, 0,
			1, 0, 1, -1, 0, 1, 1, 0, -1, -1, 0, -1,
			0, 1, 1, 0, -1, 1, 0, 1, -1, 0, -1, -1,
		};

		private readonly uint seed;

		public OpenSimplexNoise(int seed)
		{
			this.seed = (uint)seed;
		}

		public double Evaluate(double x, double y)
		{
			double skew = (x + y) * Skew2;
			int i = (int)Math.Floor(x + skew);
			int j = (int)Math.Floor(y + skew);

			double unskew = (i + j) * Unskew2;
			double x0 = x - (i - unskew);
			double y0 = y - (j - unskew);

			// The cell splits along its diagonal; the point's side decides the middle corner.
			int i1 = x0 > y0 ? 1 : 0;
			int j1 = 1 - i1;

			double sum = this.Corner2(i, j, x0, y0)
				+ this.Corner2(i + i1, j + j1, x0 - i1 + Unskew2, y0 - j1 + Unskew2)
				+ this.Corner2(i + 1, j + 1, x0 - 1 + (2 * Unskew2), y0 - 1 + (2 * Unskew2));

			return Math.Clamp(sum * Scale2, -1, 1);
		}

		public double Evaluate(double x, double y, double z)
		{
			double skew = (x + y + z) * Skew3;
			int i = (int)Math.Floor(x + skew);
			int j = (int)Math.Floor(y + skew);
			int k = (int)Math.Floor(z + skew);

			double unskew = (i + j + k) * Unskew3;
			double x0 = x - (i - unskew);
			double y0 = y - (j - unskew);
			double z0 = z - (k - unskew);

			// The cube holds six tetrahedra, one for each order of the offsets; the walk from the
			// first corner to the last steps along the largest offset first.
			int i1, j1, k1, i2, j2, k2;
			if (x0 >= y0)
			{
				if (y0 >= z0)
				{
					(i1, j1, k1, i2, j2, k2) = (1, 0, 0, 1, 1, 0);
				}
				else if (x0 >= z0)
				{
					(i1, j1, k1, i2, j2, k2) = (1, 0, 0, 1, 0, 1);
				}
				else
				{
					(i1, j1, k1, i2, j2, k2) = (0, 0, 1, 1, 0, 1);
				}
			}
			else
			{
				if (y0 < z0)
				{
					(i1, j1, k1, i2, j2, k2) = (0, 0, 1, 0, 1, 1);
				}
				else if (x0 < z0)
				{
					(i1, j1, k1, i2, j2, k2) = (0, 1, 0, 0, 1, 1);
				}
				else
				{
					(i1, j1, k1, i2, j2, k2) = (0, 1, 0, 1, 1, 0);
				}
			}

			double sum = this.Corner3(i, j, k, x0, y0, z0)
				+ this.Corner3(i + i1, j + j1, k + k1, x0 - i1 + Unskew3, y0 - j1 + Unskew3, z0 - k1 + Unskew3)
				+ this.Corner3(i + i2, j + j2, k + k2, x0 - i2 + (2 * Unskew3), y0 - j2 + (2 * Unskew3), z0 - k2 + (2 * Unskew3))
				+ this.Corner3(i + 1, j + 1, k + 1, x0 - 1 + (3 * Unskew3), y0 - 1 + (3 * Unskew3), z0 - 1 + (3 * Unskew3));

			return Math.Clamp(sum * Scale3, -1, 1);
		}

		private double Corner2(int i, int j, double dx, double dy)
		{
			double falloff = Reach - (dx * dx) - (dy * dy);
			if (falloff <= 0)
			{
				return 0;
			}

			int g = (int)(this.Hash(i, j, 0) % (Gradients2.Length / 2)) * 2;
			falloff *= falloff;
			return falloff * falloff * ((Gradients2[g] * dx) + (Gradients2[g + 1] * dy));
		}

		private double Corner3(int i, int j, int k, double dx, double dy, double dz)
		{
			double falloff = Reach - (dx * dx) - (dy * dy) - (dz * dz);
			if (falloff <= 0)
			{
				return 0;
			}

			int g = (int)(this.Hash(i, j, k) % (Gradients3.Length / 3)) * 3;
			falloff *= falloff;
			return falloff * falloff * ((Gradients3[g] * dx) + (Gradients3[g + 1] * dy) + (Gradients3[g + 2] * dz));
		}

		/// <summary>
		/// Mixes the corner and the seed so that neighbouring corners get unrelated values.
		/// </summary>
		private uint Hash(int i, int j, int k)
		{
			uint h = this.seed;
			h ^= (uint)i * 0x9E3779B1u;
			h = (h ^ (h >> 15)) * 0x85EBCA77u;
			h ^= (uint)j * 0xC2B2AE3Du;
			h = (h ^ (h >> 13)) * 0x27D4EB2Fu;
			h ^= (uint)k * 0x165667B1u;
			h = (h ^ (h >> 16)) * 0x85EBCA77u;
			return h ^ (h >> 13);
		}

		/// <summary>
		/// Sixteen unit directions evenly round the circle, as x, y pairs.
		/// </summary>
		private static double[] MakeGradients2()
		{
			const int count = 16;
			var gradients = new double[count * 2];
			for (int n = 0; n < count; n++)
			{
				double angle = (n + 0.5) * 2 * Math.PI / count;
				gradients[n * 2] = Math.Cos(angle);
				gradients[(n * 2) + 1] = Math.Sin(angle);
			}

			return gradients;
		}
	}
}
