// Stand-in for the job runtime library that the job was built against: the actions and
// conditions that the steps call, with only the members and codes that src/ uses.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using WinAutomation.Actions.Runtime.WinAutomationActions;
using WinAutomation.Shared.Runtime.Variants;

namespace WinAutomation.Actions.Runtime.Conditionals
{
	public class Conditionals : ActionRuntimeBase
	{
		public static bool If(Variant left, Variant right, int operatorCode, bool ignoreCase)
		{
			StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			switch (operatorCode)
			{
				case 0: return Compare(left, right, comparison) == 0;
				case 2: return Compare(left, right, comparison) > 0;
				case 3: return Compare(left, right, comparison) >= 0;
				case 4: return Compare(left, right, comparison) < 0;
				case 8: return ((string)left).StartsWith((string)right, comparison);
				case 10: return ((string)left).EndsWith((string)right, comparison);
				case 12: return ((string)left).Length == 0;
				case 13: return ((string)left).Length != 0;
				default: throw new NotSupportedException("Condition code " + operatorCode);
			}
		}

		// Two numbers compare as numbers, anything else as text.
		static int Compare(Variant left, Variant right, StringComparison comparison)
		{
			if (left is NumericVariant && right is NumericVariant)
				return ((NumericVariant)left).Value.CompareTo(((NumericVariant)right).Value);
			return string.Compare((string)left, (string)right, comparison);
		}

		public static void EndJob(Variant exitCode, Variant value, bool showError)
		{
			CompiledJob.ExitCode = (int)((NumericVariant)exitCode).Value;
		}
	}
}

namespace WinAutomation.Actions.Runtime.VariablesActions
{
	public class Variables : ActionRuntimeBase
	{
		public static void SetVariable(Variant value, ref Variant variable)
		{
			variable = value;
		}

		public static void CreateNewList(ref Variant list)
		{
			list = new ListVariant<Variant>();
		}

		public static void IncreaseVariable(Variant by, ref Variant variable)
		{
			variable = variable + by;
		}

		public static void AddItemToList(Variant list, Variant item)
		{
			((ListVariant)list).Add(item);
		}

		public static void ReverseList(Variant list)
		{
			((ListVariant)list).Reverse();
		}

		public static void GetItemsCount(Variant list, ref Variant count)
		{
			count = new NumericVariant(((ListVariant)list).Count);
		}
	}
}

namespace WinAutomation.Actions.Runtime.TextActions
{
	public class TextActions : ActionRuntimeBase
	{
		public static void ConvertTextToNumber(Variant text, ref Variant number)
		{
			decimal value;
			if (!decimal.TryParse((string)text, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
				throw new ActionException(1160101, "'" + (string)text + "' is not a number.");
			number = new NumericVariant(value);
		}

		// The steps trim both ends (mode 2), the one mode this stand-in has.
		public static void TrimText(Variant text, ref Variant result, int trimMode)
		{
			if (trimMode != 2) throw new NotSupportedException("Trim mode " + trimMode);
			result = new TextVariant(((string)text).Trim());
		}
	}
}

namespace WinAutomation.Actions.Runtime.FileFolderActions
{
	public class FileFolderActions : ActionRuntimeBase
	{
		// Sorted by the first key alone, where it is "Name"; the steps pass "No Sort" for the others.
		public static void GetFilesInFolder2(Variant folder, Variant filter, ref Variant files, bool includeSubfolders,
			string sortBy1, bool descending1, string sortBy2, bool descending2, string sortBy3, bool descending3)
		{
			FileInfo[] found;
			try
			{
				found = new DirectoryInfo((string)folder).GetFiles((string)filter, includeSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
			}
			catch (DirectoryNotFoundException e)
			{
				throw new ActionException(1040501, "Folder '" + (string)folder + "' doesn't exist.", e);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
			{
				throw new ActionException(1040502, "Can't read folder '" + (string)folder + "': " + e.Message, e);
			}
			if (sortBy1 == "Name")
				Array.Sort(found, (a, b) => (descending1 ? -1 : 1) * string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
			ListVariant<FileVariant> list = new ListVariant<FileVariant>();
			foreach (FileInfo file in found)
				list.Add(new FileVariant(file.FullName));
			files = list;
		}
	}
}

namespace WinAutomation.Actions.Runtime.SystemActions
{
	public class SystemActions : ActionRuntimeBase
	{
		// Runs the command through the system's shell: cmd.exe /C on Windows, /bin/sh elsewhere,
		// which reads it from standard input so that it takes the command as it is written.
		public static void RunDOSCommand(Variant command, Variant workingDirectory, ref Variant output, ref Variant errorOutput, ref Variant exitCode)
		{
			bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
			ProcessStartInfo start = new ProcessStartInfo(windows ? "cmd.exe" : "/bin/sh", windows ? "/C " + (string)command : "-s");
			start.WorkingDirectory = (string)workingDirectory;
			start.UseShellExecute = false;
			start.CreateNoWindow = true;
			start.RedirectStandardInput = start.RedirectStandardOutput = start.RedirectStandardError = true;
			Process process;
			try
			{
				process = Process.Start(start);
			}
			catch (Exception e)
			{
				throw new ActionException(1100901, "Can't run the command: " + e.Message, e);
			}
			using (process)
			{
				if (!windows) process.StandardInput.Write((string)command);
				process.StandardInput.Close();
				Task<string> standardOutput = process.StandardOutput.ReadToEndAsync();
				errorOutput = new TextVariant(process.StandardError.ReadToEnd());
				output = new TextVariant(standardOutput.Result);
				process.WaitForExit();
				exitCode = new NumericVariant(process.ExitCode);
			}
		}
	}
}
