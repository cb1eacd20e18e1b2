/*
 * A single verb, Open, whose value is zero and so also the default.
 */
namespace Fentato.Storage
{
    public enum AppVerb : uint
    {
        Open = 0,
    }
}
