using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Each test starts the built program under Mono, as its users start it, on a folder of its own.
public class JobTests : IDisposable
{
	static readonly string ExeFolder = AppDomain.CurrentDomain.BaseDirectory;
	/// <summary>
	/// A fresh random folder per test keeps runs from seeing each other's images.
	/// </summary>
	readonly string _Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public JobTests()
	{
		Directory.CreateDirectory(_Folder);
	}

	public void Dispose()
	{
		Directory.Delete(_Folder, true);
	}

	(int ExitCode, string Output, string Error) Run(string pathFirst, params string[] args)
	{
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(ExeFolder, "ProductImages.exe") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
		start.UseShellExecute = false;
		start.RedirectStandardOutput = start.RedirectStandardError = true;
		// ':' is the Unix PATH separator; putting the folder first makes its python win over any
		// installed one.
		if (pathFirst != null) start.EnvironmentVariables["PATH"] = pathFirst + ":" + start.EnvironmentVariables["PATH"];
		using (Process process = Process.Start(start))
		{
			// Both streams are read asynchronously before waiting, so a full pipe cannot stall the
			// program while the test waits.
			var output = process.StandardOutput.ReadToEndAsync();
			var error = process.StandardError.ReadToEndAsync();
			if (!process.WaitForExit(60000))
			{
				process.Kill();
				Assert.Fail("the program hung");
			}
			return (process.ExitCode, output.Result, error.Result);
		}
	}

	string Image(string name, long size = 0)
	{
		string path = Path.Combine(_Folder, name);
		// SetLength gives the file its size without writing data.
		using (FileStream file = File.Create(path)) file.SetLength(size);
		return path;
	}

	// A python of the test's own, first on PATH, in place of the resize script's interpreter.
	string FakePython(string script)
	{
		string bin = Directory.CreateDirectory(Path.Combine(_Folder, "bin")).FullName;
		File.WriteAllText(Path.Combine(bin, "python"), "#!/bin/sh\n" + script + "\n");
		// Without the execute bit the shell cannot run the script.
		Process.Start("chmod", "+x \"" + Path.Combine(bin, "python") + "\"").WaitForExit();
		return bin;
	}

	[Fact]
	public void ListsTheKeptImagesWithTheMainImageFirst()
	{
		string ten = Image("10.jpg"), two = Image("2.jpg"), main = Image("Main-1.jpg");
		Image("notes.jpg");
		Image("x.png");

		var run = Run(null, _Folder);

		// Names sort as text, so "10.jpg" precedes "2.jpg"; the main image appears both first and
		// in its sorted place.
		Assert.Equal(string.Join("\n", main, ten, two, main) + "\n", run.Output);
		Assert.Equal(0, run.ExitCode);
		Assert.False(File.Exists(Path.Combine(ExeFolder, "ProductImages.config")));
	}

	[Fact]
	public void ShowsAtMostNine()
	{
		// Ordinal order puts p10 to p12 before p2, as the program lists them.
		string[] images = Enumerable.Range(1, 12).Select(i => Image("p" + i + ".jpg")).OrderBy(p => p, StringComparer.Ordinal).ToArray();

		var run = Run(null, _Folder);

		Assert.Equal(string.Join("\n", images.Take(9)) + "\n", run.Output);
		Assert.Equal(0, run.ExitCode);
	}

	[Fact]
	public void ResizesTheLargeImagesAmongTheFirstFive()
	{
		// Only a2 is exactly 3800000 bytes; a6 and a7 are large but fall outside the first five.
		string[] images = Enumerable.Range(1, 7).Select(i => Image("a" + i + ".jpg", i == 2 ? 3800000 : 3800001)).ToArray();
		string log = Path.Combine(_Folder, "python.log");
		string bin = FakePython("echo \"$2\" >> \"" + log + "\"\necho failed >&2\nexit 3");

		var run = Run(bin, _Folder);

		Assert.Equal(new[] { images[0], images[2], images[3], images[4] }, File.ReadAllLines(log));
		// The fake python always fails, yet the job still exits 0.
		Assert.Equal(0, run.ExitCode);
	}

	[Fact]
	public void AMissingFolderOrNoFolderGivesAnEmptyListAfterOneRetry()
	{
		Stopwatch watch = Stopwatch.StartNew();
		var missing = Run(null, Path.Combine(_Folder, "missing"));
		Assert.True(watch.ElapsedMilliseconds >= 1000);
		Assert.Equal("\n", missing.Output);
		Assert.Equal(0, missing.ExitCode);

		var none = Run(null);
		Assert.Equal("\n", none.Output);
		Assert.Equal(0, none.ExitCode);
	}

	[Fact]
	public void AFailedActionIsReportedWithExitCodeOne()
	{
		Image("a1.jpg", 3800001);
		Image("a2.jpg");
		// Deleting every image in the folder makes a later step fail.
		string bin = FakePython("rm -f \"$(dirname \"$2\")\"/*.jpg");

		var run = Run(bin, _Folder);

		// Mono's X11 notices may come first on stderr.
		Assert.Contains(run.Error.Split('\n'), line => line.StartsWith("ProductImages.exe: Error in action Step 1 - GetImages, step 11: "));
		Assert.Equal(1, run.ExitCode);
	}
}
