/*
 * Holds one sprite particle's mutable state: position, speed, size, alpha, age and lifespan.
 */
namespace Fentato.Dwergheim.Client
{
    public class Particle
    {
        public int SpriteId;
        public float Life;
        public float Age;
        public float XSpeed;
        public float YSpeed;
        public float X, Y;
        public float Width;
        public float Height;
        public float Alpha;
    }
}
