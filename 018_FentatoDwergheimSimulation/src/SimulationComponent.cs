namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The parts of the world checksum, in the order World.ChecksumComponents holds them.
    /// </summary>
    internal enum SimulationComponent
    {
        Land,
        Flora,
        Fauna,
        Transport,
        Item,
        Building,
        Agent,
        Job,
        Time,
        Water,
        TickRandom
    }
}
