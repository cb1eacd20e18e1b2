/*
 * Image kinds start at 1, so default(ImageType), which is zero, has no name.
 */
namespace Fentato.Kernel
{
    public enum ImageType : uint
    {
        AppImage = 1,
        LibraryImage = 2,
        AddOnImage = 3,
        SystemImage = 4,
    }
}
