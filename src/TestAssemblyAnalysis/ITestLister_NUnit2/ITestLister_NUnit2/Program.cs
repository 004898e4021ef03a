/*
 * Lists the tests in the assembly named by the first argument, with their ignore or filter
 * reasons, and prints them as indented JSON.
 */
using System;
using DocoptNet;
using Newtonsoft.Json;
using Xamarin.UITest.Integration.Shared;

namespace Xamarin.UITest.Integration.NUnit2
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			try
			{
				var arguments = new NUnitAnalysisArgs(args);

				var finder = new NUnit2TestFinder();
				// The assembly path comes from the raw first argument, not from the parsed
				// arguments.
				var all = finder.Find(args[0], arguments.Fixtures, arguments.IncludedCategories, arguments.ExcludedCategories);
				Console.WriteLine(JsonConvert.SerializeObject(all, Formatting.Indented));
			}
			catch (DocoptInputErrorException)
			{
				// Argument errors print the usage text, and other exceptions propagate.
				Console.WriteLine (NUnitAnalysisArgs.Usage);
			}
		}
	}
}
