/*
 * Two button codes. CancelButton is zero and so is the default value.
 */
namespace Fentato.Storage
{
    public enum FilePanelButton : uint
    {
        CancelButton = 0,
        DefaultButton = 1,
    }
}
