// Test helper: runs the example program (the README's start) as a child process with typed commands and returns its screens.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	public static string ProgramFolder { get { return AppContext.BaseDirectory; } }

	public static string NewFolder()
	{
		// Each test gets its own new folder, so saved profiles and settings never carry over from
		// one test to another.
		string dir = Path.Combine(Path.GetTempPath(), "fischkutter-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// types the commands (one a line) into the program started in the folder; returns everything it printed
	public static string Play(string folder, params string[] commands)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(ProgramFolder, "Example.dll") + "\"");
		info.WorkingDirectory = folder;
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		using (Process p = Process.Start(info))
		{
			// Stderr is drained in the background before any input is written. If it were not, a
			// full stderr pipe could block the program while this side waits on stdout.
			System.Threading.Tasks.Task<string> errors = p.StandardError.ReadToEndAsync();
			foreach (string c in commands) p.StandardInput.WriteLine(c);
			// Closing stdin ends the command list, so the program can run out of input and exit.
			// Otherwise ReadToEnd would wait for more commands.
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(120000), "the program did not end");
			Assert.Equal(0, p.ExitCode);
			Assert.DoesNotContain("[exception in ", errors.Result);	// the engine stand-in logs a script's exception there
			return output;
		}
	}

	// the last screen printed
	public static string Last(string output)
	{
		// Screens are separated by this dash rule. With no rule in the output, the whole output
		// counts as the last screen.
		int i = output.LastIndexOf("----------------------------------------");
		return i < 0 ? output : output.Substring(i);
	}
}
