/*
 * Holds a single shared constant, MaxFacets, fixed at five.
 */
namespace Fentato.Dwergheim.Shared
{
    public static class ArchetypeConstants
    {
        public const int MaxFacets = 5;
    }
}
