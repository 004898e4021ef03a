// Stand-in for docopt.net, which no registry here serves: matches the args to the usage
// text's --option names (each --option=value may repeat) and <positional> names (one each).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DocoptNet
{
	public class DocoptInputErrorException : Exception
	{
	}

	public class ValueObject
	{
		public ArrayList AsList { get; } = new ArrayList();
	}

	public class Docopt
	{
		public IDictionary<string, ValueObject> Apply(string doc, string[] argv)
		{
			var values = Regex.Matches(doc, @"--[\w-]+|(?<!=)<[\w-]+>").Cast<Match>().Select(m => m.Value).Distinct().ToDictionary(name => name, name => new ValueObject());
			foreach (var arg in argv)
			{
				var option = arg.StartsWith("--");
				var parts = arg.Split(new[] { '=' }, 2);
				var key = option ? parts[0] : values.Keys.FirstOrDefault(name => name[0] == '<' && values[name].AsList.Count == 0);
				if (key == null || !values.ContainsKey(key) || option && parts.Length < 2)
					throw new DocoptInputErrorException();
				values[key].AsList.Add(option ? parts[1] : arg);
			}
			if (values.Any(value => value.Key[0] == '<' && value.Value.AsList.Count == 0))
				throw new DocoptInputErrorException();
			return values;
		}
	}
}
