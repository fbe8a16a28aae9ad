// The start: builds the house, prints the trace as it goes, and runs the commands typed on
// standard input (tap NAME, press NAME, release, look NAME, select NAME, gizmos, move NAME X Y,
// drag DX DY, wait SECONDS, scene NAME) until input ends.
using System;
using System.Globalization;
using UnityEngine;

namespace landaRia.Host
{
	public static class Program
	{
		public static void Main()
		{
			Trace.Echo = line => Console.WriteLine(Time.time.ToString("F2", CultureInfo.InvariantCulture).PadLeft(7) + "  " + line);
			Host.Start();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line.Trim());
				Host.Command(line);
			}
		}
	}
}
