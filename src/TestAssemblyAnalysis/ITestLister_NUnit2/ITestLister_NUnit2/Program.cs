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
				var docopt = new NUnitAnalysisArgs(args);

				var finder = new NUnit2TestFinder();
				var all = finder.Find(args[0], docopt.Fixtures, docopt.IncludedCategories, docopt.ExcludedCategories);
				Console.WriteLine(JsonConvert.SerializeObject(all, Formatting.Indented));
			}
			catch (DocoptInputErrorException)
			{
				Console.WriteLine (NUnitAnalysisArgs.Usage);
			}
		}
	}
}
