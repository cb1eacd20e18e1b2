namespace Fentato.Dwergheim.UI
{
    /// <summary>
    /// Names of the interface atlas sprites the depth hint shows: the small up and down arrows and
    /// the Q and E key caps beside them.
    /// </summary>
    internal static class SpriteNames
    {
        public const string HintUp = "HintUp";
        public const string HintDown = "HintDown";
        public const string KeyQ = "KeyQ";
        public const string KeyE = "KeyE";
    }
}
