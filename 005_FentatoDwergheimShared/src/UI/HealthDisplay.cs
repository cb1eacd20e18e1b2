/*
 * Wraps one health BarValues, which defaults to a zeroed bar, and compares displays through
 * BarValues.Equals after rejecting null.
 */
namespace Fentato.Dwergheim.Shared.UI
{
    public class HealthDisplay : System.IEquatable<HealthDisplay>
    {
        public readonly BarValues Health;

        public HealthDisplay() : this(new BarValues())
        {
        }

        public HealthDisplay(BarValues health)
        {
            Health = health;
        }

        public bool Equals(HealthDisplay other)
        {
            return other != null &&
                   Health.Equals(other.Health);
        }
    }
}
