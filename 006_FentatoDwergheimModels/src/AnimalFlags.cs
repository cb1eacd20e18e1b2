/*
 * Bit flags for animal traits, with Predator as bit 0.
 */
using System;

namespace Fentato.Dwergheim.Models
{
	[Flags]
	public enum AnimalFlags
	{
		None = 0,
		Predator = 1 << 0,
	}
}
