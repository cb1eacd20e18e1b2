/*
 * Implicitly numbered device kinds (pointing 0, keyboard 1, undefined 2), so reordering them
 * changes their values.
 */
namespace Fentato.Interface;

public enum InputDeviceType : uint
{
    PointingDevice,
    KeyboardDevice,
    UndefinedDevice
}
