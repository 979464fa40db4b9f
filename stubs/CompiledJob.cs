// Stand-in for the job runtime library that the job was built against: the job base class and
// the job's own actions, with only the members that src/ uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WinAutomation.Shared.Runtime;
using WinAutomation.Shared.Runtime.Variants;

namespace WinAutomation.Actions.Runtime.WinAutomationActions
{
	public abstract class CompiledJob
	{
		public static string WinAutomationProductVersion;
		public static List<string> CommandLineArguments = new List<string>();
		public static int ExitCode;
		// Stored as it is given; nothing reads it.
		public static string RawDate1;
		public static int _PlaybackSpeed;

		public delegate void JobFunctionDelegate(bool invokedThroughJumpstart);
		public static Dictionary<string, JobFunctionDelegate> JobFunctionsTable = new Dictionary<string, JobFunctionDelegate>();

		protected Dictionary<string, Variant> _Variables = new Dictionary<string, Variant>();
		protected string[] _PersistentVariableNames = new string[0];
		protected bool _EncryptPersistent;
		Dictionary<string, string> _SavedValues = new Dictionary<string, string>();

		public Dictionary<string, Variant> JobVariables { get { return _Variables; } }
		public string[] PersistentVariableNames { get { return _PersistentVariableNames; } }
		public bool EncryptPersistent { get { return _EncryptPersistent; } }
		public bool JobStopRequestReceived { get; set; }

		public event Action<string> DisplayNotification;
		public event Action<RunResult> JobCompleted;
		public event Action<SettingsForRunningJob, SettingsGroup> RequestSettings;

		// The action classes that MyJob names through its own namespace, which would otherwise
		// find the sub-namespaces of the same names first.
		protected class Conditionals : global::WinAutomation.Actions.Runtime.Conditionals.Conditionals { }
		protected class TextActions : global::WinAutomation.Actions.Runtime.TextActions.TextActions { }
		protected class FileFolderActions : global::WinAutomation.Actions.Runtime.FileFolderActions.FileFolderActions { }
		protected class SystemActions : global::WinAutomation.Actions.Runtime.SystemActions.SystemActions { }
		protected class WinAutomationActions : global::WinAutomation.Actions.Runtime.WinAutomationActions.WinAutomationActions { }

		public abstract void Execute();

		// This job has no trigger, so it has no trigger variables to add.
		public void SetCurrentTriggerVariables(Dictionary<string, Variant> triggerVariables) { }

		// Steps report here as they start; nothing in this job listens.
		protected void OnEnteringStep(string function, int step, string action, bool invokedThroughJumpstart) { }

		protected void OnDisplayNotification(string message)
		{
			if (DisplayNotification != null) DisplayNotification(message);
		}

		protected void OnJobStopping(JobStoppingEventArgs e) { }

		protected void OnJobCompleted(int id, string message, string function, int step, Exception exception)
		{
			RunResult result = new RunResult();
			if (id != 0)
			{
				result.RunStatus = RunStatus.Failed;
				result.FailedAction = function + ", step " + step;
				result.ErrorMessage = message;
			}
			if (JobCompleted != null) JobCompleted(result);
		}

		// Reads the <exe>.config that the form writes beside the executable, when there is one.
		public void LoadPersistentVariablesForCompiledJobs()
		{
			string exe = Assembly.GetEntryAssembly().Location;
			string config = Path.Combine(Path.GetDirectoryName(exe), Path.GetFileNameWithoutExtension(exe) + ".config");
			if (File.Exists(config))
				_SavedValues = SerializedVariablesCollection.Read(File.ReadAllText(config));
		}

		protected void UpdateVariablesWithPersistentValues()
		{
			foreach (string name in _PersistentVariableNames)
				if (_SavedValues.ContainsKey(name))
					_Variables[name] = new TextVariant(_SavedValues[name]);
		}
	}

	public class ActionRuntimeBase
	{
		public static CompiledJob Job;
	}

	public class ActionException : Exception
	{
		public int ID { get; private set; }

		public ActionException(int id, string message, Exception innerException = null) : base(message, innerException)
		{
			ID = id;
		}
	}

	public class JobStoppedAbruptlyException : Exception { }

	public class JobStoppingEventArgs : EventArgs { }

	public class WinAutomationActions : ActionRuntimeBase
	{
		public static void GetCommandLineArguments(ref Variant arguments)
		{
			ListVariant<TextVariant> list = new ListVariant<TextVariant>();
			foreach (string argument in CompiledJob.CommandLineArguments)
				list.Add(new TextVariant(argument));
			arguments = list;
		}

		// The folder of the running executable.
		public static void GetJobPath(ref Variant jobPath)
		{
			jobPath = new TextVariant(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
		}
	}
}
