using System;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI
{
    /// <summary>
    /// A colour as hue (degrees, 0 to 360), saturation and value (0 to 1), with alpha, so that two
    /// colours can be blended around the colour wheel rather than straight through grey.
    /// </summary>
    public readonly struct Hsv
    {
        public readonly float H;
        public readonly float S;
        public readonly float V;
        public readonly float A;

        public Hsv(float h, float s, float v, float a = 1f)
        {
            H = h;
            S = s;
            V = v;
            A = a;
        }

        public static Hsv FromColor(Color color)
        {
            var v = color.ToVector4();
            var max = Math.Max(v.X, Math.Max(v.Y, v.Z));
            var min = Math.Min(v.X, Math.Min(v.Y, v.Z));
            var delta = max - min;
            float h = 0;
            if (delta > 0)
            {
                if (max == v.X) h = 60 * (((v.Y - v.Z) / delta) % 6);
                else if (max == v.Y) h = 60 * ((v.Z - v.X) / delta + 2);
                else h = 60 * ((v.X - v.Y) / delta + 4);
            }
            if (h < 0) h += 360;
            return new Hsv(h, max > 0 ? delta / max : 0, max, v.W);
        }

        /// <summary>
        /// Blends towards the other colour by the given portion (0 gives this colour, 1 the other),
        /// turning the hue the shorter way round the wheel.
        /// </summary>
        public Hsv Lerp(Hsv other, float portion)
        {
            var dh = other.H - H;
            if (dh > 180) dh -= 360;
            else if (dh < -180) dh += 360;
            var h = (H + dh * portion + 360) % 360;
            return new Hsv(h, MathHelper.Lerp(S, other.S, portion), MathHelper.Lerp(V, other.V, portion), MathHelper.Lerp(A, other.A, portion));
        }

        public Color ToColor()
        {
            var c = V * S;
            var x = c * (1 - Math.Abs((H / 60) % 2 - 1));
            var m = V - c;
            float r, g, b;
            switch ((int)(H / 60) % 6)
            {
                case 0: r = c; g = x; b = 0; break;
                case 1: r = x; g = c; b = 0; break;
                case 2: r = 0; g = c; b = x; break;
                case 3: r = 0; g = x; b = c; break;
                case 4: r = x; g = 0; b = c; break;
                default: r = c; g = 0; b = x; break;
            }
            return new Color(r + m, g + m, b + m, A);
        }
    }
}
