/*
 * Holds a single flag in bit 0, marking buffer data as noninterleaved.
 */
namespace Fentato.Interface;

public enum BufferLayout : uint
{
    BufferNoninterleaved = 1 << 0
}
