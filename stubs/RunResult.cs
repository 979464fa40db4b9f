// Stand-in for the job runtime library that the job was built against: what a run reports to
// the form, and the persistent variables that the form saves, with only the members that src/ uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using WinAutomation.Shared.Runtime.Variants;

namespace WinAutomation.Shared.Runtime
{
	public enum RunStatus { Completed, Failed }

	public class RunResult
	{
		public RunStatus RunStatus { get; set; }
		public string FailedAction { get; set; }
		public string ErrorMessage { get; set; }
	}

	public class SettingsForRunningJob { }

	public class SettingsGroup { }

	public class SerializedVariablesCollection
	{
		public string CollectionInXml { get; private set; }

		public SerializedVariablesCollection(Dictionary<string, Variant> variables, string[] names, bool encrypt)
		{
			if (encrypt) throw new NotSupportedException("This stand-in does not encrypt persistent variables.");
			CollectionInXml = new XElement("Variables", names.Select(name =>
				new XElement("Variable", new XAttribute("Name", name), (string)variables[name]))).ToString();
		}

		internal static Dictionary<string, string> Read(string xml)
		{
			return XElement.Parse(xml).Elements("Variable").ToDictionary(e => (string)e.Attribute("Name"), e => e.Value);
		}
	}
}
