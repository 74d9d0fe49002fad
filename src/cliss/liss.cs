/*
 * Command-line entry point that takes a source path plus an optional output directory and
 * -caduceus flag. It wires a scanner, parser, symbol table and resolver, parses, and only on zero
 * errors prints the generated code and hands it to the symbol table to write a .c file.
 */
using System;

namespace Liss
{
	class Liss
	{
		public static void Main(string[] arg)
		{
			String[] pathParts;
			string outputPath = "";
			string fileName = "";
			bool caduceus =false;

			if (arg.Length > 0)
			{
				// The path is split on '/' only, so fileName is its last segment.
				pathParts = arg[0].Split('/');
				fileName = pathParts[pathParts.Length - 1];
				if (arg.Length > 1)
				{
					if (arg[1] == "-caduceus")
					{
						caduceus = true;
					}
					else
					{
						// When arg[1] is not the flag, it is the output directory and the flag is
						// checked only as the third argument.
						if (arg.Length == 3 && arg[2] == "-caduceus")
						{
							caduceus = true;
						}

						outputPath = arg[1];
						if (!outputPath.EndsWith("/"))
							outputPath += "/";

					}
				}
				else
				{
					// With no second argument, output goes beside the source: "src/a/b.liss" gives
					// "src/a/".
					for (int i = 0; i < (pathParts.Length - 1); i++)
						outputPath += pathParts[i] + "/";
				}
				Scanner scanner = new Scanner(arg[0]);
				Parser parser = new Parser(scanner);
				parser.SymTab = new SymbolTable(parser,caduceus);
				parser.Resolver = new Resolver(scanner);
				parser.genCode = new VM_Code();
				parser.Parse();
				if (parser.errors.count == 0)
				{
					Console.WriteLine(parser.output);
					parser.SymTab.Interpret(parser.output,outputPath + System.IO.Path.ChangeExtension(fileName, ".c"));
				}
			}
			else Console.WriteLine("-- No source file specified");
		}
	}
}
