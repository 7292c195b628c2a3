// Stand-in for MicroStation itself (a CAD system, not rebuilt here): the command line of the
// example. Usage: MicroStation <add-in assembly> [its arguments...]; then one key-in per line on
// standard input.
using System;
using System.Linq;

namespace MicroStation
{
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("Usage: MicroStation <add-in assembly> [arguments...]  (key-ins on standard input)");
				return 2;
			}
			var session = Session.Load(args[0], args.Skip(1).ToArray());
			string keyin;
			while ((keyin = Console.ReadLine()) != null)
			{
				if (keyin.Trim().Length > 0)
				{
					try { session.Keyin(keyin); }
					catch (Exception e) { Console.Error.WriteLine(keyin + ": " + (e.InnerException ?? e).Message); }
				}
			}
			try { session.Unload(); }
			catch (Exception e) { Console.Error.WriteLine("Unload: " + (e.InnerException ?? e).Message); }
			return 0;
		}
	}
}
