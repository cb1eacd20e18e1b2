/*
 * Bit flags over uint, one bit for each of eight responsibilities, so several combine in one
 * value.
 */
using System;

namespace Fentato.Dwergheim.Models
{
	[Flags]
	public enum ResponsibilityFlags : uint
	{
		None        = 0,
		Builder     = 1 << 0,
		Miner       = 1 << 1,
		Forester    = 1 << 2,
		Farmer      = 1 << 3,
		Hauler      = 1 << 4,
		Crafter     = 1 << 5,
		Stoker      = 1 << 6,
		Butcher     = 1 << 7,
	}
}
