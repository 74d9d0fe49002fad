using System;
using System.Diagnostics;
using System.IO;

namespace Liss.Tests
{
	/** Runs the built cliss on a LISS source, then gcc on its C, then the program, as a user does. **/
	public class Cliss
	{
		/// <summary>
		/// Each instance gets its own new temp folder, so sources, C and program are never shared
		/// between instances.
		/// </summary>
		public string Dir = Directory.CreateTempSubdirectory("cliss").FullName;
		public string Output = "";

		static string Runtime()
		{
			// Walks up from the test binaries to the first folder holding runtime/liss_bool.h.
			// Past the root, d becomes null and this fails.
			DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
			while (!File.Exists(Path.Combine(d.FullName, "runtime", "liss_bool.h"))) d = d.Parent;
			return Path.Combine(d.FullName, "runtime");
		}

		/** Gives what the command printed, and its exit status when that is not 0. **/
		public static string Run(string file, string args, string input = "")
		{
			ProcessStartInfo info = new ProcessStartInfo(file, args) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			using Process p = Process.Start(info);
			p.StandardInput.Write(input);
			// Closing stdin after the input lets a program that reads past it see end of file
			// instead of waiting.
			p.StandardInput.Close();
			// Errors follow the normal output instead of being interleaved as printed.
			string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
			p.WaitForExit();
			return p.ExitCode == 0 ? output : output + $"-- exit status {p.ExitCode}\n";
		}

		/** cliss NAME.liss DIR [flag]: what it printed is in Output; gives the path of the .c it should write. **/
		public string Compile(string name, string source, string flag = "")
		{
			string file = Path.Combine(Dir, name + ".liss");
			File.WriteAllText(file, source);
			// The .c path returned need not exist when cliss refuses the source.
			Output = Run("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "cliss.dll")}\" \"{file}\" \"{Path.Combine(Dir, "out")}\" {flag}");
			return Path.Combine(Dir, "out", name + ".c");
		}

		public string Gcc(string cFile, string flags = "")
		{
			return Run("gcc", $"{flags} -I \"{Runtime()}\" \"{cFile}\" -o \"{Path.Combine(Dir, "program")}\"");
		}

		/** Compiles the source with cliss and gcc, runs the program with that input and gives what it printed. **/
		public string Execute(string source, string input = "")
		{
			string c = Compile("prog", source);
			string gcc = Gcc(c);
			// gcc writes no program when it fails, so both the cliss and gcc messages are thrown.
			if (!File.Exists(Path.Combine(Dir, "program"))) throw new Exception(Output + gcc);
			return Run(Path.Combine(Dir, "program"), "", input);
		}
	}
}
