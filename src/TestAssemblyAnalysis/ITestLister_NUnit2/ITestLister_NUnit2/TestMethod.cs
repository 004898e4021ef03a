/*
 * Holds one listed test as the lister reports it, set once in the constructor.
 */
namespace Xamarin.UITest.Shared.AssemblyAnalysis
{
	public class TestMethod
	{
		public TestMethod(string fixtureFullName, string name, string fullName, string assemblyFileName, string reason)
		{
			FixtureFullName = fixtureFullName;
			Name = name;
			FullName = fullName;
			AssemblyFileName = assemblyFileName;
			// Reason is expected to be null unless the test is ignored or filtered out.
			Reason = reason;
		}

		public string FixtureFullName { get; }
		public string Name { get; }
		public string FullName { get; }
		public string AssemblyFileName { get; }
		public string Reason { get; }
	}
}
