using System;

namespace Aldetor.DirectSync
{
	internal static class Program
	{
		/// <summary>
		/// Lists one folder's appointments: profile name, store entry ID, folder entry ID, and
		/// --skip-unwrap to open the store as it is given.
		/// </summary>
		internal static int Main(String[] args)
		{
			if (args.Length < 3 || args.Length > 4 || (args.Length == 4 && args[3] != "--skip-unwrap"))
			{
				Console.Error.WriteLine("usage: AldetorDirectSync <profile> <store entry ID> <folder entry ID> [--skip-unwrap]");
				return 2;
			}
			ListEvents.ListCalendarEvents(args[0], args[1], args[2], args.Length == 4);
			return 0;
		}
	}
}
