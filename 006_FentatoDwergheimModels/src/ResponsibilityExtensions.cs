using System.Numerics;

namespace Fentato.Dwergheim.Models
{
    public static class ResponsibilityExtensions
    {
        /// <summary>
        /// The flag of a responsibility id: the ids from FirstResponsibility run in the order of
        /// the flag bits. Any other id gives None.
        /// </summary>
        public static ResponsibilityFlags FromId(this ThingId id)
        {
            if (id < ThingId.FirstResponsibility || id > ThingId.LastResponsibility)
            {
                return ResponsibilityFlags.None;
            }
            return (ResponsibilityFlags)(1u << (id - ThingId.FirstResponsibility));
        }

        /// <summary>
        /// How many responsibilities are set.
        /// </summary>
        public static int Count(this ResponsibilityFlags responsibilities)
        {
            return BitOperations.PopCount((uint)responsibilities);
        }
    }
}
