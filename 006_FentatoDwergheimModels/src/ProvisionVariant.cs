/*
 * Two-way choice: Material is 0, SubType is 1.
 */
namespace Fentato.Dwergheim.Models
{
    public enum ProvisionVariant
    {
        Material,
        SubType
    }
}
