/*
 * End-to-end xUnit tests that feed LISS programs to the built cliss, compile the C it writes with
 * gcc, run that program with the given standard input and compare what it prints. Each test gets
 * its own Cliss, and so its own temporary directory, which Dispose deletes with everything written
 * there. Refused sources are checked through Refused, which matches the compiler's messages, with
 * line and column, and checks that no .c file is written. The last two tests compile one shared
 * commented source to inspect the C text itself, in the plain and the -caduceus form.
 */
using System.IO;
using Xunit;

namespace Liss.Tests
{
	public class LissTests : System.IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance of the class for each test, so no two tests share this
		/// directory.
		/// </summary>
		Cliss cliss = new Cliss();

		public void Dispose() => Directory.Delete(cliss.Dir, true);

		/** The program's lines, each ended by a new line, as the C prints them. **/
		static string Lines(params string[] lines) => string.Join("\n", lines) + "\n";

		/** cliss refuses the source: each message is printed and no .c is written. **/
		void Refused(string source, params string[] messages)
		{
			// The name is always bad, so the file checked below is Dir/out/bad.c.
			string c = cliss.Compile("bad", source);
			foreach (string message in messages) Assert.Contains(message, cliss.Output);
			Assert.False(File.Exists(c));
		}

		[Fact]
		public void IntegersBooleansExpressionsWriteAndInput()
		{
			// With input 4, b is 4 and -n / 2 is 2 / 2 = 1, so a = (3 + 4) * 2 - 1 = 13; ok then
			// becomes !(13 > 4) || (13 == 10), which is false.
			string output = cliss.Execute(@"program demo {
  declarations
    a = 3, b -> integer;
    ok = true -> boolean;
    n = -2 -> integer;
  statements
    input(b);
    a = (a + b) * 2 - -n / 2;
    writeln(a);
    write(b); writeln();
    ok = !(a > b) || (a == 10);
    writeln(ok);
    writeln((a != b) && !ok);
    writeln(a <= 3 - 1 * 2);
    writeln((a >= 13) && (b < a));
}", "4\n");
			Assert.Equal(Lines("13", "4", "false", "true", "false", "true"), output);
			Assert.Contains("Generated code was written in", cliss.Output);
		}

		[Fact]
		public void ErrorsArePrintedWithTheirLineAndNoCIsWritten()
		{
			// All three errors are expected from one run, so checking goes on past the first; the
			// last is reported because b > 2 is a boolean assigned to an integer.
			Refused(@"program bad {
  declarations
    a -> integer;
    a = 1 -> integer;
    b = true -> integer;
  statements
    a = b > 2;
}", "-- line 4 col 5: Variable a already defined!", "-- line 5 col 24: Error: the variable b is not correctly initiliazed!",
				"-- line 7 col 14: Expected type was 'Integer'");
		}

		[Fact]
		public void SourceFileArguments()
		{
			// With no arguments cliss prints only this line and exits with status 0, since Run
			// appends no exit status.
			Assert.Equal("-- No source file specified\n", Cliss.Run("dotnet", $"\"{System.AppContext.BaseDirectory}cliss.dll\""));
			string source = "program p {\n declarations\n statements\n writeln(1);\n}\n", file = Path.Combine(cliss.Dir, "p.txt");
			File.WriteAllText(file, source);
			// No output directory is given, so the .c is expected beside the source, named after
			// it with .c in place of .txt, and the source must stay unchanged.
			Cliss.Run("dotnet", $"\"{System.AppContext.BaseDirectory}cliss.dll\" \"{file}\"");
			Assert.Equal(source, File.ReadAllText(file));
			Assert.True(File.Exists(Path.Combine(cliss.Dir, "p.c")));
		}

		[Fact]
		public void IfWhileForSuccPred()
		{
			string output = cliss.Execute(@"program flow {
  declarations
    i, sum = 0, n = 3 -> integer;
  statements
    for (i in 1..10) satisfying (i / 2 * 2 == i) { sum = sum + i; }
    writeln(sum);
    for (i in 10..1) stepDown 3 { write(i); }
    for (i in 0..n) stepUp 2 { write(i); }
    writeln();
    while (n > 0) {
      if (n == 2) then { writeln(100); } else { if (n > 2) then { writeln(300); } else { writeln(n); } }
      pred n;
    }
    succ n;
    writeln(n);
}");
			// The while loop prints 300, 100 and 1 as n falls from 3, stops at 0, and succ brings
			// n back to 1.
			Assert.Equal(Lines("30", "1074102", "300", "100", "1", "1"), output);
			Refused("program bad {\n declarations\n statements\n  if (5) then { }\n}", "-- line 4 col 7: Expected type was 'Boolean'");
		}

		[Fact]
		public void Arrays()
		{
			// Missing values are 0: m starts as rows [1,2,0] and [3,0,0], so m[1,2] = 1 + 2 = 3;
			// inArray adds all six cells to 9, and length(m) counts the cells, 6.
			string output = cliss.Execute(@"program arr {
  declarations
    v = [1, 2, 3] -> array size 5;
    m = [[1, 2], [3]] -> array size 2, 3;
    w, z -> array size 5;
    x, sum = 0 -> integer;
  statements
    v[3] = 7;
    m[1, 2] = v[0] + m[0, 1];
    writeln(v);
    writeln(m);
    w = v;
    w[0] = 9;
    writeln(w);
    writeln(z);
    for (x inArray m) { sum = sum + x; }
    writeln(sum);
    writeln(length(m));
}");
			Assert.Equal(Lines("[1,2,3,7,0]", "[1,2,0,3,0,3]", "[9,2,3,7,0]", "[0,0,0,0,0]", "9", "6"), output);
			// Three values for an array of size 2, and one index on a two-dimensional array, are
			// both refused.
			Refused("program bad {\n declarations\n  v = [1, 2, 3] -> array size 2;\n  m -> array size 2, 3;\n statements\n  m[1] = 2;\n}",
				"-- line 3 col 32: Array isn't correctly initialized!", "-- line 6 col 6: Number of indexes on array 'm'");
		}

		[Fact]
		public void Sequences()
		{
			// cons(0, s) gives <<0,1,2,3,2>> and del leaves <<0,1,3,2>>; s[2] then reads 3, so
			// indexes count from 0, and u keeps its value after cons(9, s).
			string output = cliss.Execute(@"program seq {
  declarations
    s = <<1, 2, 3, 2>> -> sequence;
    t = <<>> -> sequence;
    u -> sequence;
  statements
    s = del(2, cons(0, s));
    writeln(s);
    writeln(head(s));
    writeln(tail(s));
    writeln(length(s));
    writeln(isEmpty(s));
    writeln(isEmpty(t));
    writeln(isMember(2, s));
    writeln(s[2]);
    copy(s, u);
    s = cons(9, s);
    writeln(s);
    writeln(u);
}");
			Assert.Equal(Lines("<<0,1,3,2>>", "0", "<<1,3,2>>", "4", "false", "true", "true", "3", "<<9,0,1,3,2>>", "<<0,1,3,2>>"), output);
		}

		[Fact]
		public void Sets()
		{
			// a holds 3 to 8 and b the even numbers plus 21, so ++ acts as union (10 is in it
			// through b, 11 in neither) and ** as intersection (4 yes, 5 no).
			string output = cliss.Execute(@"program sets {
  declarations
    a = {x | x > 2 && x < 9} -> set;
    b = {y | (y / 2 * 2 == y) || !(y != 21)} -> set;
    e, c -> set;
  statements
    write(5 in a); write(9 in a); write(4 in b); write(21 in b); writeln(3 in e);
    write(3 in a ++ b); write(10 in a ++ b); write(11 in a ++ b); write(4 in a ** b); writeln(5 in a ** b);
    c = a ++ b;
    writeln(12 in c);
    writeln(c);
    writeln(e);
}");
			// A set prints as its source predicates, respaced, not as its elements; an empty one
			// prints as {}.
			Assert.Equal(Lines("truefalsetruetruefalse", "truetruefalsetruefalse", "true",
				"({x | x > 2 && x < 9} ++ {y | ( y / 2 * 2 == y ) || ! ( y != 21 )})", "{}"), output);
			Refused("program bad {\n declarations\n  a -> set;\n  n -> integer;\n statements\n  n = a;\n  a = 3;\n}",
				"-- line 6 col 8: Expected type was 'Integer'", "-- line 7 col 8: Expected type was 'Set'");
		}

		[Fact]
		public void Subprograms()
		{
			// counter is 3 after bump(3), 6 after twice (bump(2) and the bump(1) in inner), and 10
			// after down(4); the global i stays 7 because bump's loop uses its own i.
			string output = cliss.Execute(@"program sub {
  declarations
    counter = 0, i = 7 -> integer;
    subprogram fact(n -> integer) -> integer {
      declarations
        f = 1 -> integer;
      statements
        if (n > 1) then { f = n * fact(n - 1); }
      return f;
    }
    subprogram bump(k -> integer) {
      declarations
        i -> integer;
      statements
        for (i in 1..k) { succ counter; }
    }
    subprogram twice() {
      declarations
        subprogram inner(b -> boolean) -> boolean {
          declarations
          statements
            bump(1);
          return !b;
        }
      statements
        bump(2);
        writeln(inner(false));
    }
    subprogram down(k -> integer) {
      declarations
      statements
        if (k > 0) then { succ counter; down(k - 1); }
    }
  statements
    writeln(fact(5) + 1);
    bump(3);
    twice();
    writeln(counter);
    down(4);
    writeln(counter);
    writeln(i);
}");
			Assert.Equal(Lines("121", "true", "6", "10", "7"), output);
			Refused("program bad {\n declarations\n  x -> integer;\n  subprogram p(a -> integer) {\n   declarations\n   statements\n  }\n statements\n  p(true);\n  p();\n  x(1);\n}",
				"-- line 9 col 5: Parameter type mismatch!", "-- line 10 col 5: Bad call! Missing arguments in 'p!'", "-- line 11 col 6: Bad call! 'x' isn't a subprogram!");
		}

		/// <summary>
		/// Shared by the two tests below; with input 5 it prints 1 + 2 + 3 + 5 = 11, then
		/// &lt;&lt;1,2&gt;&gt; and whether 5 is in e.
		/// </summary>
		const string Commented = @"program com {
  declarations
    -- the counter
    i, s = 0 -> integer;
    q = <<1, 2>> -> sequence;
    e = {x | x > 0} -> set;
  statements
    -- add up
    for (i in 1..3) {
      /* first line
         second line */
      s = s + i;
    }
    input(i);
    writeln(s + i);
    write(q);
    writeln(i in e);
}";

		[Fact]
		public void CommentsAreCarriedIntoTheC()
		{
			string c = cliss.Compile("com", Commented);
			// A -- comment becomes a // line, and i, declared without a value, is given 0 in the
			// C.
			Assert.Contains("{\n\t// the counter\n\tint i = 0, s = 0;\n", File.ReadAllText(c));
			// A block comment keeps its lines, but their indentation is replaced by the tabs of
			// the enclosing block.
			Assert.Contains("\t// add up\n\tfor (i = 1; i <= 3; i += 1)\n\t{\n\t\t/* first line\n\t\tsecond line */\n\t\ts = s + i;\n", File.ReadAllText(c));
			// An empty result means gcc printed nothing and exited with 0.
			Assert.Equal("", cliss.Gcc(c, "-fsyntax-only -w"));
		}

		[Fact]
		public void Caduceus()
		{
			// The flag swaps the runtime headers for the Caduceus list and set ones and wraps
			// input and printing calls in block comments.
			string c = File.ReadAllText(cliss.Compile("com", Commented, "-caduceus"));
			Assert.StartsWith("/* THIS FILE WAS GENERATED TO BE USED IN CADUCEUS\n *\n */\n#include \"liss_caduceus_list.h\"\n#include \"liss_caduceus_set.h\"\nint main()", c);
			Assert.Contains("\t/* THIS CODE LINES WILL NOT BE READ BY CADUCEUS\n\tscanf(\"%d\", &i);\n\t*/\n", c);
			Assert.Contains("\t/* THIS CODE LINES WILL NOT BE READ BY CADUCEUS\n\tprintList(q);\n\t*/\n", c);
			Assert.DoesNotContain("liss_bool.h", c);
			Assert.Equal("", cliss.Gcc(Path.Combine(cliss.Dir, "out", "com.c"), "-fsyntax-only -w"));
			// Execute compiles the source again without the flag, so this program still reads and
			// prints.
			Assert.Equal(Lines("11", "<<1,2>>true"), cliss.Execute(Commented, "5"));
		}
	}
}
