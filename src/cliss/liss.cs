using System;

namespace Liss
{
	class Liss
	{
		public static void Main(string[] arg)
		{
			String[] temp;
			string outputPath = "";
			string fileName = "";
			bool profiling =false;

			if (arg.Length > 0)
			{
				temp = arg[0].Split('/');
				fileName = temp[temp.Length - 1];
				if (arg.Length > 1)
				{
					if (arg[1] == "-caduceus")
					{
						profiling = true;
					}
					else
					{
						if (arg.Length == 3 && arg[2] == "-caduceus")
						{
							profiling = true;
						}

						outputPath = arg[1];
						if (!outputPath.EndsWith("/"))
							outputPath += "/";

					}
				}
				else
				{
					for (int i = 0; i < (temp.Length - 1); i++)
						outputPath += temp[i] + "/";
				}
				Scanner scanner = new Scanner(arg[0]);
				Parser parser = new Parser(scanner);
				parser.SymTab = new SymbolTable(parser,profiling);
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
