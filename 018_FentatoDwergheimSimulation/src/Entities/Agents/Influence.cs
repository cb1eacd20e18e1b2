/*
 * Pairs a characteristic id with a portion, converting the float portion to fixed point once at
 * construction.
 */
namespace Fentato.Dwergheim.Simulation.Entities.Agents;

using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

internal readonly struct Influence {
    internal readonly ThingId characteristic;
    internal readonly FixedPoint portion;
    internal Influence(ThingId characteristic, float portion) {
        this.characteristic = characteristic;
        this.portion = FixedPoint.FromFloat(portion);
    }
}
