using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WinAutomation.Shared.Runtime;
using WinAutomation.Shared.Runtime.Variants;
using WinAutomation.Actions.Runtime.WinAutomationActions;
using System.Threading;
using System.Reflection;
using System.IO;

namespace WinAutomation.Actions.Runtime
{
	public class FormContainerOfExeJob : Form
	{
		private MyJob myJob;
		private String[] _CommandLineArguments;
		private Thread _JobThread;
		String _CurrentFunction;
		Int32 _CurrentStepNumber;

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		public FormContainerOfExeJob(String[] args)
		{
			Enabled = false;//disable window from taking focus and being closed via user activity
			_CommandLineArguments = args;
			base.Load += this.FormContainerOfExeJob_Load;
			_CurrentFunction = "Main";
			_CurrentStepNumber = 1;

			try
			{
				Text = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
			}
			catch
			{ }
			ShowInTaskbar = false;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// The form only owns the message loop that Application.Exit ends, so it is hidden as
			// soon as it appears.
			Hide();
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// WS_EX_NOACTIVATE keeps the window from becoming the foreground window, and
				// WS_EX_TOOLWINDOW keeps it out of the Alt+Tab list.
				cp.ExStyle |= 0x08000000;
				cp.ExStyle |= 0x00000080;
				return cp;
			}
		}

		void Job_JobCompleted(RunResult runResult)
		{
			// The job's own exit code wins; a failed run that left it at 0 is forced to 1 so
			// callers still see a failure.
			Environment.ExitCode = CompiledJob.ExitCode;
			if (runResult.RunStatus == RunStatus.Failed)
			{
				Console.Error.Write(Path.GetFileName(Assembly.GetEntryAssembly().Location) + ": Error in action " + runResult.FailedAction + ": " + runResult.ErrorMessage + Environment.NewLine);
				if (CompiledJob.ExitCode == 0)
					Environment.ExitCode = 1;
			}


			// The file is named after the executable, so job.exe writes job.config in the same
			// folder; nothing is written without persistent variables.
			if (myJob.PersistentVariableNames.Length > 0)
			{
				File.WriteAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location) + ".config"),
				new SerializedVariablesCollection(myJob.JobVariables, myJob.PersistentVariableNames, myJob.EncryptPersistent).CollectionInXml);
			}

			Application.Exit();
		}

		void Job_DisplayNotification(String message)
		{
			Console.Out.WriteLine(message);
		}

		void  Job_RequestSettings(SettingsForRunningJob eventArgs, SettingsGroup settingsGroup)
		{
			
		}

		private void FormContainerOfExeJob_Load(Object sender, EventArgs e)
		{
			// Placed off-screen so nothing is visible before Hide runs.
			Location = new System.Drawing.Point(-3000, -3000);
            myJob = new MyJob();
		    CompiledJob.CommandLineArguments = new List<String>(_CommandLineArguments);
			myJob.JobCompleted += Job_JobCompleted;
			myJob.RequestSettings += Job_RequestSettings;
			myJob.DisplayNotification += Job_DisplayNotification;
 			
			myJob.SetCurrentTriggerVariables(null);
CompiledJob.RawDate1 = @"2s(ax1p]TMQM(.sK?PaBM2-kQW";
// Persistent variables are loaded before the thread starts so the job sees their saved values.
myJob.LoadPersistentVariablesForCompiledJobs();	

			
			// The job runs on its own STA thread so this UI thread keeps pumping messages.
			_JobThread = new Thread(myJob.Execute);
			_JobThread.SetApartmentState(ApartmentState.STA);
			_JobThread.Start();
		}

		private delegate void Job_DisplayNotificationDelegate(String message);

		private delegate void Job_JobCompletedDelegate(RunResult runResult);
	}
}
