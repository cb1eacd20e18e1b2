namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// The world dimensions offered for each WorldSize, indexed by its value.
    /// </summary>
    public static class WorldSizeConfiguration
    {
        public static readonly Size[] Sizes = {
            new Size(48, 48, 100),
            new Size(64, 64, 100),
            new Size(96, 96, 100)
        };
    }
}
