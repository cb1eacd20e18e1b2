/*
 * Font file formats, passed as unsigned 0 and 1.
 */
namespace Fentato.Interface;

public enum FontFileFormat : uint
{
    TruetypeWindows = 0,
    PostscriptType1Windows = 1
}
