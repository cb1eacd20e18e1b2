/*
 * Holds region connections as packed 64-bit keys and formats them for display: 16 bits each for x,
 * y and z, then 8 bits of direction and 8 bits of length.
 */
using System.Collections;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.AI
{
	internal class Connections : IEnumerable
	{
		private readonly List<ulong> connections = new List<ulong>();
		
		internal void Add(ulong connection)
		{
			connections.Add(connection);
		}

		public override string ToString()
		{
			var s = "[";
			const ulong xs = 0xFFFF000000000000UL;
			const ulong ys = 0x0000FFFF00000000UL;
			const ulong zs = 0x00000000FFFF0000UL;
			const ulong dirs = 0x000000000000FF00UL;
			const ulong lens = 0x00000000000000FFUL;
			// For example, 0x0001000200030104 prints as (1, 2, 3) with direction value 1 and
			// length 4.
			foreach (var c in connections)
			{
				ulong x = (c & xs) >> 48;
				ulong y = (c & ys) >> 32;
				ulong z = (c & zs) >> 16;
				ulong dir = (c & dirs) >> 8;
				ulong len = c & lens;
				s += "{";
				s += "(" + x + ", " + y + ", " + z + "); ";
				s += "Dir: " + (ConnectionDirection) (byte) dir + "; ";
				s += "Len: " + len;
				s += "}\n";
			}

			return s + "]";
		}

		public IEnumerator GetEnumerator()
		{
			return connections.GetEnumerator();
		}
	}
}
