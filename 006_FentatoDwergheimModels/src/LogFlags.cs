/*
 * Bit flags over uint choosing log categories, Default at bit 0; All sets every bit.
 */
using System;

namespace Fentato.Dwergheim.Models
{
	[Flags]
	public enum LogFlags : uint
	{
		None         = 0,
		Default      = 1 << 0,
		Agents       = 1 << 1,
		Items        = 1 << 2,
		Activities   = 1 << 3,
		Jobs         = 1 << 4,
		Transactions = 1 << 5,
		AI           = 1 << 6,
		Needs        = 1 << 7,
		Story        = 1 << 8,
		Conversation = 1 << 9,
		All          = uint.MaxValue
	}
}
