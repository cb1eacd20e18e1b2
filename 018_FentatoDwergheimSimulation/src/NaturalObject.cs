using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The things mining can cut out of the land, by the building id each leaves; each has its
    /// own building, since MineTool keys a table by them (the ladder is cut as stairs going up,
    /// the ramp as stairs going down).
    /// </summary>
    internal enum NaturalObject
    {
        Ramp = (int)ThingId.StairsDown,
        Stairs = (int)ThingId.StairsUpDown,
        Ladder = (int)ThingId.StairsUp,
        RampUp = (int)ThingId.RampUp,
        RampDown = (int)ThingId.RampDown,
        Hole = (int)ThingId.Hole
    }
}
