using System.Linq;
using System.Collections.Generic;
using System.IO;

using NUnit.Core;
using NUnit.Core.Filters;

using Xamarin.UITest.Shared;
using TestMethod = Xamarin.UITest.Shared.AssemblyAnalysis.TestMethod;

namespace Xamarin.UITest.Integration.NUnit2
{
	/// <summary>
	/// Finds tests within an Assembly using NUnit2
	/// </summary>
	public class NUnit2TestFinder
	{
		public NUnit2TestFinder()
		{
			// The core extensions host must be set up before suites are built, and only once.
			if (!CoreExtensions.Host.Initialized)
				CoreExtensions.Host.InitializeService();
		}

		/// <summary>
		/// Finds the tests within an Assembly, marking the tests that are
		/// ignored or left out by the filter arguments
		/// </summary>
		/// <param name="assemblyFile">Assembly file.</param>
		/// <param name="fixtures">Fixtures to include</param>
		/// <param name="includedCategories">List of categories to include</param>
		/// <param name="excludedCategories">List of categories to exclude</param>
		public TestMethod[] Find(string assemblyFile, string[] fixtures, string[] includedCategories, string[] excludedCategories)
		{
			// A null list is treated as an empty one.
			includedCategories = includedCategories ?? new string[0];
			excludedCategories = excludedCategories ?? new string[0];
			fixtures = fixtures ?? new string[0];

			var testPackage = new TestPackage(assemblyFile);
			var testSuiteBuilder = new TestSuiteBuilder();

			var testSuite = testSuiteBuilder.Build(testPackage);

			var testMethods = GetAll(testSuite).ToArray();

			var filter = new AndFilter();

			// Each criterion is added only for a non-empty list, so an empty list adds no
			// restriction.
			if(includedCategories.Any())
				filter.Add(new CategoryFilter(includedCategories));

			if (excludedCategories.Any())
				filter.Add(new NotFilter(new CategoryFilter(excludedCategories)));

			if(fixtures.Any())
				filter.Add(new SimpleNameFilter(fixtures));

			return testMethods.Select (x => {

				var fullName = x.TestName.FullName;
				var name = x.TestName.Name;
				// Drops "." plus the test name from the full name, leaving the fixture path:
				// "Ns.Fixture.Test" (15 chars) with name "Test" keeps 15-1-4 = 10 chars,
				// "Ns.Fixture".
				var fullNameWithoutTestName = fullName.Substring(0, fullName.Length - 1 - name.Length);

				string reason = null;
				// Ignored takes precedence, so an ignored test reports its ignore reason even when
				// the filter would also exclude it.
				if (x.RunState == RunState.Ignored)
				{
					reason = (!string.IsNullOrWhiteSpace(x.IgnoreReason))
						? "Ignored: " + x.IgnoreReason
						: "Ignored";
				}
				else if(!filter.Pass(x))
				{
					reason = "Filtered.";
				}

				return new TestMethod(fullNameWithoutTestName, name, x.TestName.FullName, Path.GetFileName(assemblyFile), reason);
			}).ToArray();
		}

		IEnumerable<NUnit.Core.TestMethod> GetAll(Test test)
		{
			if (test is NUnit.Core.TestMethod)
				yield return (NUnit.Core.TestMethod)test;

			// A test with no child list counts as a leaf, which ends the depth-first walk there.
			foreach (Test t in test.Tests ?? new Test[0])
			{
				foreach (var method in GetAll(t))
					yield return method;
			}
		}
	}
}
