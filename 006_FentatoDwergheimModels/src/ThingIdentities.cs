namespace Fentato.Dwergheim.Models
{
    using System;

    /// <summary>
    /// Deterministic unique ids for things the simulation creates, so every peer in lockstep
    /// makes the same id, and the tile named like a thing.
    /// </summary>
    internal static class ThingIdentities
    {
        internal static string UniqueIdFor(ThingId thing, int number, Location location)
        {
            int a = location.PseudoRandom((int)thing);
            int b = location.PseudoRandom(number ^ a);
            int c = location.PseudoRandom(b);
            int d = new Location(c, a, number).PseudoRandom((int)thing);
            byte[] tail = BitConverter.GetBytes(((long)c << 32) | (uint)d);
            return new Guid(a, (short)b, (short)(b >> 16), tail).ToString();
        }

        /// <summary>
        /// The tile of the same name as the thing, or the placeholder tile when there is none.
        /// </summary>
        internal static Tile TileFor(ThingId thing) =>
            Enum.TryParse(thing.ToString(), out Tile tile) ? tile : Tile.Hitodama;
    }
}
