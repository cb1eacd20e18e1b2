/*
 * Immutable pair of an icon string and its description text.
 */
namespace Fentato.Dwergheim.UI
{
    internal class DescribedIcon
    {
        internal readonly string Icon;
        internal readonly string Description;

        internal DescribedIcon(string icon, string description)
        {
            Icon        = icon;
            Description = description;
        }
    }
}
