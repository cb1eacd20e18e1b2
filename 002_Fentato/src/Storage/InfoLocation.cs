/*
 * UseBothLocations is 3, attributes (1) and resources (2) together, although the enum is not
 * marked Flags.
 */
namespace Fentato.Storage
{
    public enum InfoLocation : uint
    {
        UseAttributes = 1,
        UseResources = 2,
        UseBothLocations = 3,
    }
}
