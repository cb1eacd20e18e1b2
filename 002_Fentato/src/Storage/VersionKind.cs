/*
 * The app version kind is zero, the default; the system version kind is one.
 */
namespace Fentato.Storage
{
    public enum VersionKind : uint
    {
        AppVersionKind = 0,
        SystemVersionKind = 1,
    }
}
