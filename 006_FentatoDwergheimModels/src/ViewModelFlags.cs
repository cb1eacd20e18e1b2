/*
 * Bit flags for mirroring a viewport; combining both flips it horizontally and vertically.
 */
using System;

namespace Fentato.Dwergheim.Models;

[Flags]
public enum ViewModelFlags : byte {
	None = 0,
	FlipHorizontally = 0b0001,
	FlipVertically = 0b0010,
	Nothing = None
}
