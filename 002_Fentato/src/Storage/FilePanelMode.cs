/*
 * The open panel is zero and so the default; the save panel is one.
 */
namespace Fentato.Storage
{
    public enum FilePanelMode : uint
    {
        OpenPanel = 0,
        SavePanel = 1,
    }
}
