/*
 * Internal enumeration with two filter choices for abilities: All or Exceptional.
 */
namespace Fentato.Dwergheim.UI
{
    internal enum AbilityFilter
    {
        All,
        Exceptional
    }
}
