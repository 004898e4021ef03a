/*
 * Parses the lister's command line against the Usage pattern, turning each repeatable option into
 * an array that is empty when the option is absent.
 */
using System.Linq;
using DocoptNet;

namespace Xamarin.UITest.Integration.Shared
{
	public class NUnitAnalysisArgs
	{
		public const string Usage = "Usage: my_program <assembly-file> [ --include=<nunit-category> | --exclude=<nunit-category> | --fixture=<fixture> ] ...";

		public NUnitAnalysisArgs(string[] args)
		{
			// Arguments that do not fit Usage raise DocoptInputErrorException, which is not caught
			// here.
			var values = new Docopt().Apply(Usage, args);
			Fixtures = values["--fixture"].AsList.Cast<string>().ToArray();
			IncludedCategories = values["--include"].AsList.Cast<string>().ToArray();
			ExcludedCategories = values["--exclude"].AsList.Cast<string>().ToArray();
		}

		public string[] Fixtures { get; }
		public string[] IncludedCategories { get; }
		public string[] ExcludedCategories { get; }
	}
}
