/*
 * Power-of-two flags for device add, start, stop and remove, so they combine with OR.
 */
using System;

namespace Fentato.Interface;

[Flags]
public enum InputDeviceNotification : uint
{
    InputDeviceAdded = 1,
    InputDeviceStarted = 2,
    InputDeviceStopped = 4,
    InputDeviceRemoved = 8
}
