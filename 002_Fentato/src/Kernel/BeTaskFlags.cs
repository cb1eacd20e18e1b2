/*
 * Bit flags for kinds of task. Each value from OfflineProcessing up is a distinct power of two, so
 * AudioPlayback | AudioRecording is 384. DefaultMediaPriority is zero, with no bits set.
 */
using System;

namespace Fentato.Kernel
{
    [Flags]
    public enum BeTaskFlags : uint
    {
        DefaultMediaPriority = 0,
        OfflineProcessing = 1,
        StatusRendering = 2,
        UserInputHandling = 4,
        LiveVideoManipulation = 8,
        VideoPlayback = 16,
        VideoRecording = 32,
        LiveAudioManipulation = 64,
        AudioPlayback = 128,
        AudioRecording = 256,
        Live3dRendering = 512,
        NumberCrunching = 1024,
        MidiProcessing = 2048,
    }
}
