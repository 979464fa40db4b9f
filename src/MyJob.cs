/*
 * Runs a desktop automation job that picks an image folder, lists its JPEG files, orders and
 * filters them by file name, runs an external Python script on large images and shows the
 * resulting list in a notification. Execute stores three step functions as delegates in a shared
 * function table under string keys and then invokes Main. Each delegate calls the next by looking
 * it up by key, so Main calls GetImages and GetImages calls Sort Images. All three share the
 * _Variables store and the captured locals tries, nameOfFunctionUnderExecution and
 * currentActionOfJobFunction. Every step is announced through OnEnteringStep and surrounded by
 * stop checks that throw JobStoppedAbruptlyException, which Execute turns into a plain return.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.IO;

using System.Drawing;
using System.Windows.Forms;

using WinAutomation.Shared.Runtime.Variants;
using WinAutomation.Actions.Runtime.WinAutomationActions;

using WinAutomation.Actions.Runtime.Conditionals;
using WinAutomation.Actions.Runtime.VariablesActions;
using WinAutomation.Actions.Runtime.TextActions;
using WinAutomation.Actions.Runtime.FileFolderActions;
using WinAutomation.Actions.Runtime.SystemActions;





namespace WinAutomation.Actions.Runtime
{
	/// <summary>
	/// A job written as a CompiledJob subclass: every step is inline in Execute, and job variables
	/// live in the inherited _Variables store under lowercase string keys.
	/// </summary>
	public class MyJob : CompiledJob
	{
		/// <summary>
		/// Static constructor: runs once before the type is first used and stores a fixed product
		/// version string in the shared CompiledJob static, so every instance reports the same
		/// value.
		/// </summary>
		static MyJob()
		{
			CompiledJob.WinAutomationProductVersion = "5.0.4.3995";
		}

		
		
		/// <summary>
		/// Registers each job variable by name with a typed initial value, then applies persisted
		/// values. Execute calls this before any step runs, because every step reads and writes
		/// _Variables by these exact keys, so renaming a key here means changing it at every use.
		/// </summary>
		public void InitializeVariables()
		{
			
			// No names are listed, so no variable of this job is marked persistent.
			_PersistentVariableNames = new string[] {
			};
			
			_EncryptPersistent = false;
			
			// Filled by the first step of Main; element 0 becomes the folder to scan when Main's
			// first condition does not hold.
			_Variables.Add("commandlinearguments", new ListVariant<TextVariant>());

			// Folder to scan; Main sets it from a fixed path or from the first argument, and
			// GetImages trims it in place before listing files.
			_Variables.Add("folderlocation", new TextVariant());

			// Recreated by Main only when its count condition on filelistclean holds; it then
			// receives the items whose running position passes the comparison with 10.
			_Variables.Add("newfilelistclean", new ListVariant<Variant>());

			// Receives the count of filelistclean in Main, although it is declared as text.
			_Variables.Add("totallist", new TextVariant());

			// Running position counter for Main's selection loop: reset to 0 before the loop and
			// raised by 1 at the start of each item, so the nth item sees the value n.
			_Variables.Add("countlist", new NumericVariant());

			// Loop variable of Main's selection loop, replaced with each element of filelistclean
			// in turn.
			_Variables.Add("currentitem", new TextVariant());

			// Set from the job's own path in GetImages; Sort Images appends a relative logo path
			// to it, so GetJobPath has to run before Sort Images is invoked.
			_Variables.Add("jobpath", new FileVariant());

			// Starts as text and is cleared to an empty string, then replaced by the file list
			// from Get Files in Folder; Sort Images iterates it and reorders it.
			_Variables.Add("images", new TextVariant());

			// Counts the images handled in GetImages' loop: it starts at 0 and is raised by 1
			// before each image is examined.
			_Variables.Add("imagenumber", new NumericVariant());

			// Loop variable written both by GetImages' loop and by Sort Images' second pass; each
			// overwrites it for every element it visits.
			_Variables.Add("currentimage", new TextVariant());

			// Size property of the current image, copied again on every iteration of GetImages'
			// loop.
			_Variables.Add("currentimagesize", new TextVariant());

			_Variables.Add("filefolder", new TextVariant());

			// Full command line for the resize script, rebuilt for each image that passes the size
			// check.
			_Variables.Add("filenameresize", new TextVariant());

			// The three command results are written by each Run DOS Command step and overwritten
			// by the next image's run.
			_Variables.Add("commandoutput3", new TextVariant());

			_Variables.Add("commanderroroutput3", new TextVariant());

			_Variables.Add("commandexitcode3", new NumericVariant());

			// Loop variable of the first pass in Sort Images, the pass that searches for the main
			// image.
			_Variables.Add("currentimagepresort", new TextVariant());

			// Full path of the image whose name passed the comparison with Main. It keeps its
			// initial value when no image does, and the following condition decides from it
			// whether the images list is reordered.
			_Variables.Add("mainimage", new TextVariant());

			// Built in Sort Images from jobpath and a fixed relative logo path.
			_Variables.Add("logoimage", new TextVariant());

			// Receives the number of entries in images, counted in Sort Images after any
			// reordering.
			_Variables.Add("itemscount", new NumericVariant());

			// Sort Images resets this to a new list and loopcount below to 0.
			_Variables.Add("imageslist", new ListVariant<Variant>());

			_Variables.Add("loopcount", new NumericVariant());

			// Main output of Sort Images: recreated empty there and filled with the images whose
			// names pass the numeric checks. GetImages then iterates it and Main counts it, so it
			// has to be rebuilt before either reads it.
			_Variables.Add("filelistclean", new ListVariant<Variant>());

			// Per-image flag in Sort Images: set to 1 for each image and cleared to 0 when any
			// name comparison matches; only images whose flag is 0 are kept.
			_Variables.Add("remove", new NumericVariant());

			// Name without extension of the current image; it is compared with the numbers 0
			// through 12.
			_Variables.Add("filename", new TextVariant());
			
			// Called last so that it sees every variable registered above.
			UpdateVariablesWithPersistentValues();
		}
		
		/// <summary>
		/// Entry point: binds this job as the runtime's current job, sets up variables, defines the
		/// three step functions as closures over shared locals, runs Main and turns the outcome
		/// into the JobStopping and JobCompleted notifications.
		/// </summary>
		public override void Execute()
		{
			// Set first, so the static points at this job before InitializeVariables or any action
			// helper below runs.
			ActionRuntimeBase.Job = this;
			InitializeVariables();
			
			// Retry counter shared by all step closures; each step resets it to 0, and only the
			// Get Files in Folder step increments it.
			int tries = 0;
			
			// Name of the running step function and the index of its current step. Every step
			// updates both, so a failure caught at the end of Execute can be reported against the
			// step that raised it.
			string nameOfFunctionUnderExecution = null;
			int currentActionOfJobFunction = 0;
			
			// The error details start as an empty message, a null name and exception and zero
			// values, and OnJobCompleted receives exactly these when Main finishes without an
			// exception.
			string jobExecutionExceptionFunctionName = null;
			int jobExecutionExceptionActionIndex = 0;
			int jobExecutionExceptionActionId = 0;
			string jobExecutionExceptionMessage = string.Empty;
			Exception jobExecutionException = null;
			
            // Set on the shared static before any step function runs.
            CompiledJob._PlaybackSpeed = 0;
			
			// Main chooses the folder, runs GetImages and reports a list in a notification. Main
			// looks up GetImages in the table only when it reaches that step, so storing GetImages
			// after Main works as long as both are stored before Main is invoked.
			CompiledJob.JobFunctionsTable["Main"] = delegate(bool invokedThroughJumpstart)
			{
			// Each step resets the retry counter before its action, so a count from an earlier
			// step never carries over into a later one.
			tries = 0;
			
			
			
			nameOfFunctionUnderExecution = "Main";
			// The inline assignment stores the step index in the shared local and passes it to
			// OnEnteringStep in one expression; the stop check that follows lets a stop request
			// end the job before the action runs.
			OnEnteringStep("Main", currentActionOfJobFunction = 3, "Get Command Line Arguments", false);
			// The block after this check copies the variable into a local Variant, lets the action
			// write to it through ref, and stores the result back under the same key. Every step
			// that produces a value follows this pattern.
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			{ Variant _lhs = Variant.CreateVariant(_Variables["commandlinearguments"]);WinAutomationActions.GetCommandLineArguments(ref _lhs);_Variables["commandlinearguments"] = _lhs;  }
			// Stop checks come after every action as well as before it, so a stop requested while
			// an action ran is noticed before the next step starts.
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Main";
			OnEnteringStep("Main", currentActionOfJobFunction = 4, "If", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			// The arguments list is evaluated with comparison code 12 against a null right-hand
			// value. When this holds, the fixed folder below is used; otherwise element 0 of the
			// arguments is used.
			if (Conditionals.If(_Variables["commandlinearguments"],null,12,false))
			{
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				// This branch sets a fixed folder path.
				OnEnteringStep("Main", currentActionOfJobFunction = 5, "Set Variable", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				{ Variant _lhs = Variant.CreateVariant(_Variables["folderlocation"]);Variables.SetVariable(new TextVariant(@"D:\Dropbox\Ebay\Inventory\Dropshipzone\Product\OCHAIR-G-R22-BK"),ref _lhs);_Variables["folderlocation"] = _lhs;  }
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				// The Else step is announced at the end of the true branch, so OnEnteringStep
				// reports it even though no action follows it.
				OnEnteringStep("Main", currentActionOfJobFunction = 6, "Else", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
			}
			else
			{
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				// Element 0 of the arguments list becomes the folder; this branch is reached only
				// when the condition above does not hold.
				OnEnteringStep("Main", currentActionOfJobFunction = 7, "Set Variable", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				{ Variant _lhs = Variant.CreateVariant(_Variables["folderlocation"]);Variables.SetVariable(_Variables["commandlinearguments"][new NumericVariant(0)],ref _lhs);_Variables["folderlocation"] = _lhs;  }
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				// End If is announced only on this branch; the true branch announces Else instead.
				OnEnteringStep("Main", currentActionOfJobFunction = 8, "End If", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
			}
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Main";
			OnEnteringStep("Main", currentActionOfJobFunction = 9, "Run Function", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			// GetImages runs synchronously through the function table and returns here. If its
			// file listing failed twice, it returned before Sort Images, and filelistclean still
			// holds the empty list from InitializeVariables.
			CompiledJob.JobFunctionsTable["Step 1 - GetImages"].Invoke(false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Main";
			OnEnteringStep("Main", currentActionOfJobFunction = 10, "If", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			// The count of filelistclean is compared with 9 under comparison code 2. When this
			// holds, only a subset goes into newfilelistclean; otherwise the whole list is shown.
			if (Conditionals.If(_Variables["filelistclean"].GetProperty("Count"),new NumericVariant(9),2,false))
			{
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				// newfilelistclean is recreated empty before the loop below fills it.
				OnEnteringStep("Main", currentActionOfJobFunction = 11, "Create New List", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				{ Variant _lhs = Variant.CreateVariant(_Variables["newfilelistclean"]);Variables.CreateNewList(ref _lhs);_Variables["newfilelistclean"] = _lhs;  }
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				// totallist takes the same count that the condition above used.
				OnEnteringStep("Main", currentActionOfJobFunction = 12, "Set Variable", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				{ Variant _lhs = Variant.CreateVariant(_Variables["totallist"]);Variables.SetVariable(_Variables["filelistclean"].GetProperty("Count"),ref _lhs);_Variables["totallist"] = _lhs;  }
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				// Converting the number 0 resets countlist to 0 before the loop. Action errors
				// here are caught and dropped, except ID 1160101, which is rethrown to the handler
				// at the end of Execute.
				OnEnteringStep("Main", currentActionOfJobFunction = 13, "Convert Text to Number", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				try 
				{ { Variant _lhs = Variant.CreateVariant(_Variables["countlist"]);TextActions.ConvertTextToNumber(new NumericVariant(0),ref _lhs);_Variables["countlist"] = _lhs;  } 
				} 
				catch (ActionException _exception) 
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				if (_exception.ID == 1160101) throw; 
				}
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				// The loop walks filelistclean in its current order, which is the order Sort
				// Images left it in.
				OnEnteringStep("Main", currentActionOfJobFunction = 14, "For Each", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				
				foreach(object item in _Variables["filelistclean"])
				{
					_Variables["currentitem"] = Variant.CreateVariant(item);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
						
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Main";
					// countlist rises by 1 before the comparison, so the first item compares 1
					// with 10, the second compares 2, and so on.
					OnEnteringStep("Main", currentActionOfJobFunction = 15, "Increase Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["countlist"]);Variables.IncreaseVariable(new NumericVariant(1),ref _lhs);_Variables["countlist"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Main";
					OnEnteringStep("Main", currentActionOfJobFunction = 16, "If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					// Items whose position passes the comparison with 10 under code 4 are added.
					// With 12 items, for example, the comparison sees positions 1 through 12 in
					// turn.
					if (Conditionals.If(_Variables["countlist"],new NumericVariant(10),4,false))
					{
						if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
						
						tries = 0;
						
						
						nameOfFunctionUnderExecution = "Main";
						OnEnteringStep("Main", currentActionOfJobFunction = 17, "Add Item to List", false);
						if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
						
						// Appends the current item to the new list; filelistclean itself is not
						// changed.
						Variables.AddItemToList(_Variables["newfilelistclean"],_Variables["currentitem"]);
						if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
						
						tries = 0;
						
						
						nameOfFunctionUnderExecution = "Main";
						OnEnteringStep("Main", currentActionOfJobFunction = 18, "End If", false);
						if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
						
					}
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Main";
					// End Loop is announced once per item, after the optional add.
					OnEnteringStep("Main", currentActionOfJobFunction = 19, "End Loop", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				OnEnteringStep("Main", currentActionOfJobFunction = 20, "Display Notification", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				// The list is cast to string for the notification text, so the user sees its
				// string form.
				OnDisplayNotification((string)_Variables["newfilelistclean"]);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				// The Else marker is announced after the true branch's notification.
				OnEnteringStep("Main", currentActionOfJobFunction = 21, "Else", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
			}
			else
			{
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				// Shows the whole filelistclean when the count condition does not hold.
				OnEnteringStep("Main", currentActionOfJobFunction = 22, "Display Notification", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				OnDisplayNotification((string)_Variables["filelistclean"]);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Main";
				OnEnteringStep("Main", currentActionOfJobFunction = 23, "End If", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
			}
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Main";
			OnEnteringStep("Main", currentActionOfJobFunction = 24, "End Job", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			// End Job is called with 0 after either branch. Any exception it raises reaches the
			// handlers at the end of Execute like any other step's.
			Conditionals.EndJob(new NumericVariant(0),null,false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			};
			
			// GetImages prepares the folder, lists its JPEG files with one retry, and lets Sort
			// Images order and filter them. It then walks the filtered list, runs the resize
			// script on large files and stops once a fixed count is reached. It writes images and
			// jobpath, and, through Sort Images, filelistclean, which Main reads after this
			// returns.
			CompiledJob.JobFunctionsTable["Step 1 - GetImages"] = delegate(bool invokedThroughJumpstart)
			{
			tries = 0;
			
			
			
			nameOfFunctionUnderExecution = "Step 1 - GetImages";
			// Trimming writes the result back into folderlocation itself, so later steps see the
			// trimmed folder; trim mode 2 is passed as given.
			OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 2, "Trim Text", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			{ Variant _result = Variant.CreateVariant(_Variables["folderlocation"]);TextActions.TrimText(_Variables["folderlocation"],ref _result,2);_Variables["folderlocation"] = _result;  }
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Step 1 - GetImages";
			// The job path is read here because Sort Images, called later, builds the logo path
			// from it.
			OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 3, "Get Job's Path", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			{ Variant _lhs = Variant.CreateVariant(_Variables["jobpath"]);WinAutomationActions.GetJobPath(ref _lhs);_Variables["jobpath"] = _lhs;  }
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Step 1 - GetImages";
			// images is reset to empty text before listing. If listing fails twice, the function
			// returns with images still empty, because the list is written back only after the
			// call succeeds.
			OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 4, "Set Variable", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			{ Variant _lhs = Variant.CreateVariant(_Variables["images"]);Variables.SetVariable(new TextVariant(""),ref _lhs);_Variables["images"] = _lhs;  }
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			// This loop exists only to retry the listing: continue runs it again, and break leaves
			// it.
			while (true)
			{
				
				nameOfFunctionUnderExecution = "Step 1 - GetImages";
				// Lists the files in folderlocation that match *.jpg, passes the Name and No Sort
				// options as given, and stores the list in images only when the call returns.
				OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 5, "Get Files in Folder", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				try 
				{ { Variant _list = Variant.CreateVariant(_Variables["images"]);FileFolderActions.GetFilesInFolder2(_Variables["folderlocation"],new TextVariant("*.jpg"),ref _list,false,@"Name",false,@"No Sort",false,@"No Sort",false);_Variables["images"] = _list;  } 
				} 
				catch (ActionException _exception) 
				{
					// The stop check inside the catch lets a stop request take priority over the
					// retry logic.
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				// Two error IDs are retried once: tries goes from 0 to 1, the thread sleeps 1000
				// ms and the listing runs again. A second failure with either ID returns from
				// GetImages and skips Sort Images. Any other action error is caught and falls
				// through to break, so the function continues with images unchanged.
				if(_exception.ID == 1040501) { if (tries < 1) { tries = tries+1; System.Threading.Thread.Sleep(1000); continue; } else { if (JobStopRequestReceived) throw new JobStoppedAbruptlyException(); return; } }
				if (_exception.ID == 1040502) { if (tries < 1) { tries = tries+1; System.Threading.Thread.Sleep(1000); continue; } else { if (JobStopRequestReceived) throw new JobStoppedAbruptlyException(); return; } }
				}
				break;
					
			}
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Step 1 - GetImages";
			OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 6, "Run Function", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			// Sort Images runs on the freshly listed images and rebuilds filelistclean, which the
			// loop below iterates.
			CompiledJob.JobFunctionsTable["Sub Script - Sort Images"].Invoke(false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Step 1 - GetImages";
			// imagenumber restarts at 0, so the loop's count covers this call only.
			OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 7, "Set Variable", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			{ Variant _lhs = Variant.CreateVariant(_Variables["imagenumber"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["imagenumber"] = _lhs;  }
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Step 1 - GetImages";
			OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 8, "For Each", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			
			// Iterates the filtered list, not images; each element goes into currentimage, which
			// Sort Images also writes.
			foreach(object item in _Variables["filelistclean"])
			{
				_Variables["currentimage"] = Variant.CreateVariant(item);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
					
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Step 1 - GetImages";
				// Label steps carry no action; only the step announcement and the stop checks run.
				OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 9, "Label", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Step 1 - GetImages";
				// imagenumber is set to its own value plus 1, so the first image sees 1, the
				// second sees 2, and so on.
				OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 10, "Set Variable", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				{ Variant _lhs = Variant.CreateVariant(_Variables["imagenumber"]);Variables.SetVariable(_Variables["imagenumber"] + new NumericVariant(1),ref _lhs);_Variables["imagenumber"] = _lhs;  }
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Step 1 - GetImages";
				// Size and Directory are read as properties of the current item and kept for this
				// iteration only.
				OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 11, "Set Variable", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				{ Variant _lhs = Variant.CreateVariant(_Variables["currentimagesize"]);Variables.SetVariable(_Variables["currentimage"].GetProperty("Size"),ref _lhs);_Variables["currentimagesize"] = _lhs;  }
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Step 1 - GetImages";
				OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 12, "Set Variable", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				{ Variant _lhs = Variant.CreateVariant(_Variables["filefolder"]);Variables.SetVariable(_Variables["currentimage"].GetProperty("Directory"),ref _lhs);_Variables["filefolder"] = _lhs;  }
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Step 1 - GetImages";
				OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 13, "If", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				// The file size is compared with 3800000 under code 2; when this holds, the resize
				// command is built and run for this image.
				if (Conditionals.If(_Variables["currentimage"].GetProperty("Size"),new NumericVariant(3800000),2,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Step 1 - GetImages";
					// The command runs a Python script with the image path wrapped in double
					// quotes, so a path containing spaces, such as C:\a b\x.jpg, reaches the
					// script as a single argument.
					OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 14, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["filenameresize"]);Variables.SetVariable(new TextVariant("")+new TextVariant("python C:\\Deathbycaptcha\\imageresize.py \"")+_Variables["currentimage"]+new TextVariant("\""),ref _lhs);_Variables["filenameresize"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Step 1 - GetImages";
					OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 15, "Run DOS Command", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					// Runs the command with an empty working-directory argument and stores the
					// output, error output and exit code. Action errors other than ID 1100901 are
					// caught and dropped, so the loop goes on to the next image; that ID is
					// rethrown to Execute.
					try 
					{ { Variant _commandOutput = Variant.CreateVariant(_Variables["commandoutput3"]);Variant _commandErrorOutput = Variant.CreateVariant(_Variables["commanderroroutput3"]);Variant _commandExitCode = Variant.CreateVariant(_Variables["commandexitcode3"]);SystemActions.RunDOSCommand(_Variables["filenameresize"],new TextVariant(""),ref _commandOutput,ref _commandErrorOutput,ref _commandExitCode);_Variables["commandoutput3"] = _commandOutput;_Variables["commanderroroutput3"] = _commandErrorOutput;_Variables["commandexitcode3"] = _commandExitCode;  } 
					} 
					catch (ActionException _exception) 
					{
						if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
						
					if (_exception.ID == 1100901) throw; 
					}
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Step 1 - GetImages";
					OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 16, "End If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Step 1 - GetImages";
				OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 17, "If", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				// After each image, imagenumber is compared with 5 under code 3; when this holds,
				// the break ends the loop before the rest of filelistclean is visited.
				if (Conditionals.If(_Variables["imagenumber"],new NumericVariant(5),3,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Step 1 - GetImages";
					OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 18, "Exit Loop", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					// break leaves only the foreach; GetImages continues with the final label
					// step.
					break;
				}
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Step 1 - GetImages";
				// End Loop is announced only for images that did not trigger the early exit.
				OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 20, "End Loop", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
			}
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Step 1 - GetImages";
			// Final label step; after its stop check, GetImages returns to Main.
			OnEnteringStep("Step 1 - GetImages", currentActionOfJobFunction = 21, "Label", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			};
			
			// Sort Images finds the image picked by the Main comparison and moves it to the front
			// of images, derives a logo path and a count, then builds filelistclean from the
			// images whose names pass the numeric checks. It reads images and jobpath, which
			// GetImages sets before calling it.
			CompiledJob.JobFunctionsTable["Sub Script - Sort Images"] = delegate(bool invokedThroughJumpstart)
			{
			tries = 0;
			
			
			
			nameOfFunctionUnderExecution = "Sub Script - Sort Images";
			// First pass: scans images for the file whose name without extension passes comparison
			// code 8 against Main. If several match, the last one scanned wins, because each match
			// overwrites mainimage.
			OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 1, "For Each", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			
			foreach(object item in _Variables["images"])
			{
				_Variables["currentimagepresort"] = Variant.CreateVariant(item);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
					
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				// The comparison uses the name without extension, so the file's extension plays no
				// part in the match.
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 2, "If", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				if (Conditionals.If(_Variables["currentimagepresort"].GetProperty("NameWithoutExtension"),new TextVariant("Main"),8,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					// The full path is stored, not the name.
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 3, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["mainimage"]);Variables.SetVariable(_Variables["currentimagepresort"].GetProperty("FullName"),ref _lhs);_Variables["mainimage"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 4, "End If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 5, "End Loop", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
			}
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Sub Script - Sort Images";
			OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 6, "If", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			// mainimage is evaluated with code 13 against null; when this holds, the main image is
			// moved to the front of images.
			if (Conditionals.If(_Variables["mainimage"],null,13,false))
			{
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				// Reverse, append, reverse puts the appended item first when the append adds to
				// the end: [a, b, c] becomes [c, b, a], then [c, b, a, m], then [m, a, b, c].
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 7, "Reverse List", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				Variables.ReverseList(_Variables["images"]);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 8, "Add Item to List", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				// Appends the path held in mainimage between the two reversals.
				Variables.AddItemToList(_Variables["images"],_Variables["mainimage"]);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 9, "Reverse List", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				Variables.ReverseList(_Variables["images"]);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 10, "End If", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
			}
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Sub Script - Sort Images";
			// logoimage is the job path followed by \logo\logo.png.
			OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 11, "Set Variable", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			{ Variant _lhs = Variant.CreateVariant(_Variables["logoimage"]);Variables.SetVariable(new TextVariant("")+_Variables["jobpath"]+new TextVariant(@"\logo\logo.png"),ref _lhs);_Variables["logoimage"] = _lhs;  }
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Sub Script - Sort Images";
			// itemscount receives the number of entries in images, including the entry appended
			// above when the main image was moved.
			OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 12, "Get Items Count", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			{ Variant _itemsCount = Variant.CreateVariant(_Variables["itemscount"]);Variables.GetItemsCount(_Variables["images"],ref _itemsCount);_Variables["itemscount"] = _itemsCount;  }
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Sub Script - Sort Images";
			// imageslist is recreated empty here.
			OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 13, "Create New List", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			{ Variant _lhs = Variant.CreateVariant(_Variables["imageslist"]);Variables.CreateNewList(ref _lhs);_Variables["imageslist"] = _lhs;  }
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Sub Script - Sort Images";
			OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 14, "Set Variable", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			{ Variant _lhs = Variant.CreateVariant(_Variables["loopcount"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["loopcount"] = _lhs;  }
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Sub Script - Sort Images";
			// filelistclean is recreated empty here, so each call of Sort Images rebuilds it from
			// scratch instead of adding to an earlier result.
			OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 25, "Create New List", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			{ Variant _lhs = Variant.CreateVariant(_Variables["filelistclean"]);Variables.CreateNewList(ref _lhs);_Variables["filelistclean"] = _lhs;  }
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			tries = 0;
			
			
			nameOfFunctionUnderExecution = "Sub Script - Sort Images";
			// Second pass over images in their new order, so a moved main image is examined first.
			OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 26, "For Each", false);
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			
			
			foreach(object item in _Variables["images"])
			{
				_Variables["currentimage"] = Variant.CreateVariant(item);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
					
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				// remove starts at 1 for every image, so an image is left out unless a comparison
				// below clears the flag.
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 27, "Set Variable", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(1),ref _lhs);_Variables["remove"] = _lhs;  }
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				// The name without extension is compared with numbers; a file named 3.jpg, for
				// example, gives 3.
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 28, "Set Variable", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				{ Variant _lhs = Variant.CreateVariant(_Variables["filename"]);Variables.SetVariable(_Variables["currentimage"].GetProperty("NameWithoutExtension"),ref _lhs);_Variables["filename"] = _lhs;  }
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 29, "If", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				// Thirteen comparisons with code 10 try the numbers 0 through 12 in order. The
				// first that holds sets remove to 0 and skips the rest, and every branch does the
				// same thing, so the chain only asks whether any of them holds.
				if (Conditionals.If(_Variables["filename"],new NumericVariant(0),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 30, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					// Else If markers are announced at the end of each matched branch, just before
					// the chain is left.
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 31, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(1),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 32, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 33, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(2),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 34, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 35, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(3),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 36, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 37, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(4),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 38, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 39, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(5),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 40, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 41, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(6),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 42, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 43, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(7),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 44, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 45, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(8),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 46, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 47, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(9),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 48, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 49, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(10),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 50, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 51, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(11),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 52, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 53, "Else If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				else
				if (Conditionals.If(_Variables["filename"],new NumericVariant(12),10,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 54, "Set Variable", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					{ Variant _lhs = Variant.CreateVariant(_Variables["remove"]);Variables.SetVariable(new NumericVariant(0),ref _lhs);_Variables["remove"] = _lhs;  }
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					// End If is announced only when the last comparison matched.
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 55, "End If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 56, "If", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				// remove is compared with 0 under code 0; when this holds, the current image is
				// appended to filelistclean in the order of the second pass.
				if (Conditionals.If(_Variables["remove"],new NumericVariant(0),0,false))
				{
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 57, "Add Item to List", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					Variables.AddItemToList(_Variables["filelistclean"],_Variables["currentimage"]);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
					tries = 0;
					
					
					nameOfFunctionUnderExecution = "Sub Script - Sort Images";
					OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 58, "End If", false);
					if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
					
				}
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
				tries = 0;
				
				
				nameOfFunctionUnderExecution = "Sub Script - Sort Images";
				// End Loop is announced once for every image, whether it was kept or not.
				OnEnteringStep("Sub Script - Sort Images", currentActionOfJobFunction = 59, "End Loop", false);
				if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
				
			}
			// After the loop, control returns to GetImages, whose next steps read filelistclean.
			if (JobStopRequestReceived) throw new JobStoppedAbruptlyException();
			};
			
			try
			{
				// Main is invoked only after all three delegates are in the table, because Main
				// looks up GetImages, and GetImages looks up Sort Images, by key while running.
				CompiledJob.JobFunctionsTable["Main"].Invoke(false);
			}
			
			catch (JobStoppedAbruptlyException)
			{
				// A stop request ends Execute here without raising JobStopping or JobCompleted.
				return;
			}
			
			catch (ActionException ae)
			{
				// An action error that arrives after a stop request is treated as a stop and also
				// returns without the completion events.
				if (JobStopRequestReceived) return;
				
				// Records the action error's ID, the function name and step index from the shared
				// locals, the message and the inner exception, all passed on to OnJobCompleted.
				jobExecutionExceptionActionId    = ae.ID;
				jobExecutionExceptionFunctionName = nameOfFunctionUnderExecution;
				jobExecutionExceptionActionIndex       = currentActionOfJobFunction;
						
				jobExecutionExceptionMessage                 = ae.Message;
				jobExecutionException                = ae.InnerException;
			}
			
			catch (Exception e)
			{
				// Any other exception is reported with action ID -1 and kept whole as the
				// exception.
				jobExecutionExceptionActionId = -1;
				
				jobExecutionExceptionFunctionName = nameOfFunctionUnderExecution;
				jobExecutionExceptionActionIndex    = currentActionOfJobFunction;
				
				jobExecutionExceptionMessage                 = e.Message;
				jobExecutionException                = e;
			}
			
			// JobStopping is raised before JobCompleted. Both run after a normal finish and after
			// a recorded error, but not after a stop.
			OnJobStopping(new JobStoppingEventArgs());
			// On a normal finish, this passes the defaults set at the start of Execute: ID 0, an
			// empty message, a null function name, index 0 and a null exception.
			OnJobCompleted(jobExecutionExceptionActionId, jobExecutionExceptionMessage, jobExecutionExceptionFunctionName, jobExecutionExceptionActionIndex, jobExecutionException);
		}
	}
}
