/*
 * Tests the lister's command-line program end to end. Run points Console output at a fresh
 * StringWriter, calls Program.Main and returns what it printed. List passes this test assembly's
 * own path plus any options and parses the output as a JSON array. The fixtures here are also the
 * data being listed, so nine entries means ListsEachTestWithItsReason 1, Ignored 1,
 * LeavesOutTheFilteredTests 3 cases and PrintsUsageForWrongArguments 4 cases.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace Xamarin.UITest.Integration.NUnit2
{
	public class ListingTests
	{
		internal static string Run(params string[] args)
		{
			var output = new StringWriter();
			// Console stays redirected after return, but each call installs its own writer, so
			// only this call's output is returned.
			Console.SetOut(output);
			Program.Main(args);
			return output.ToString();
		}

		static JArray List(params string[] options)
		{
			return JArray.Parse(Run(new[] { typeof(ListingTests).Assembly.Location }.Concat(options).ToArray()));
		}

		[Test]
		public void ListsEachTestWithItsReason()
		{
			var tests = List();
			var ignored = tests.Single(test => (string)test["Name"] == "Ignored");
			Assert.AreEqual(typeof(ListingTests).FullName, (string)ignored["FixtureFullName"]);
			Assert.AreEqual("ITestLister_NUnit2.Tests.dll", (string)ignored["AssemblyFileName"]);
			Assert.AreEqual("Ignored: kept out", (string)ignored["Reason"]);
			Assert.AreEqual(9, tests.Count);
			Assert.IsTrue(tests.Except(new[] { ignored }).All(test => (string)test["Reason"] == null));
		}

		[Test, Ignore("kept out")]
		public void Ignored()
		{
		}

		[TestCase("--include=Usage", true)]
		[TestCase("--exclude=Usage", false)]
		[TestCase("--fixture=Xamarin.UITest.Integration.NUnit2.UsageTests", true)]
		public void LeavesOutTheFilteredTests(string option, bool onlyUsageTestsKept)
		{
			// A test should read "Filtered." exactly when it falls outside the kept set. With
			// --exclude=Usage, onlyUsageTestsKept is false, so UsageTests entries (true != false)
			// must be filtered and ListingTests entries must not.
			foreach (var test in List(option).Where(test => (string)test["Name"] != "Ignored"))
				Assert.AreEqual(((string)test["FixtureFullName"]).EndsWith("UsageTests") != onlyUsageTestsKept, (string)test["Reason"] == "Filtered.", (string)test["FullName"]);
		}
	}

	/// <summary>
	/// Tagging every case in this fixture "Usage" is what the --include and --exclude cases filter
	/// on.
	/// </summary>
	[Category("Usage")]
	public class UsageTests
	{
		[TestCase("")]
		[TestCase("a.dll --bogus=x")]
		[TestCase("a.dll --include")]
		[TestCase("a.dll b.dll")]
		public void PrintsUsageForWrongArguments(string args)
		{
			// RemoveEmptyEntries makes "" mean no arguments at all.
			StringAssert.StartsWith("Usage: ", ListingTests.Run(args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
		}
	}
}
