namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// Bit positions in ItemFlags of how items move about.
    /// </summary>
    internal enum ItemFlow
    {
        /// <summary>
        /// The bit of ItemFlags.RawMaterial: loose material that haulers carry away.
        /// </summary>
        Haulable = 4
    }
}
