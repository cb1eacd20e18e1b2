/*
 * Topology levels 0 to 4, matching the B_TOPOLOGY_* constants. Zero means unknown.
 */
namespace Fentato.Kernel
{
    public enum TopologyLevelType : uint
    {
        TopologyUnknown = 0,
        TopologyRoot = 1,
        TopologySmt = 2,
        TopologyCore = 3,
        TopologyPackage = 4,
    }
}
