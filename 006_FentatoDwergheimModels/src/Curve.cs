namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// Named indexes into Values.RelationCurves.
    /// </summary>
    public static class Curve
    {
        /// <summary>
        /// Rises slowly, then quickly: skill gains shrink fastest near the cap.
        /// </summary>
        public const int Progress = 4;
    }
}
