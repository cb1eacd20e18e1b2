/*
 * Samples a noise source at integer map coordinates shifted by a fixed universe offset, then
 * shifts the raw value up, halves it, scales it by a magnitude and raises it to an exponent.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Noise;

namespace Fentato.Dwergheim.Generation
{
    internal class TerrainNoise
    {
        private readonly Noisy noise;
        private readonly Location universeOffset;

        internal TerrainNoise(Noisy noise)
            : this(noise, Location.Zero)
        {
        }

        internal TerrainNoise(Noisy noise, Location universeOffset)
        {
            this.noise = noise;
            this.universeOffset = universeOffset;
        }

        internal double Noise2D(int x, int y, double scale, double mag, double exp)
        {
            x += universeOffset.X;
            y += universeOffset.Y;

            // For a sample of 0 with mag 10 and exp 2, (0 + 1) * 0.5 * 10 = 5, and 5 squared gives
            // 25.
            return Math.Pow((noise.Evaluate(x / scale, y / scale) + 1) * 0.5 * mag, exp);
        }
    
        internal int Noise3D(int x, int y, int z, float scale, float mag, float exp)
        {
            x += universeOffset.X;
            y += universeOffset.Y;
            z += universeOffset.Z;

            // The int cast truncates toward zero, so 4.9 becomes 4.
            return (int)Math.Pow((noise.Evaluate(x / scale, y / scale, z / scale) + 1) * 0.5 * mag, exp);
        }
    }
}
