namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// The light of a time of day: how light it is (Portion, 0 dark to 1 full light) and how
    /// much the palette is tinted blue and red at dawn and dusk.
    /// </summary>
    public readonly struct Sunlight
    {
        public float Portion { get; }
        public float BlueProgress { get; }
        public float BlueTint { get; }
        public float RedTint { get; }

        public Sunlight(float portion, float blueProgress, float blueTint, float redTint)
        {
            Portion = portion;
            BlueProgress = blueProgress;
            BlueTint = blueTint;
            RedTint = redTint;
        }
    }
}
