/*
 * Builds the text of a program translation as strings: C includes, a `main` header, list and set
 * library calls, `printf`/`scanf` statements, and stack-machine instructions such as PUSHI,
 * STOREG, STOREL and MUL. The class keeps no state, so methods can be called in any order. Each
 * returns a fragment for the caller to concatenate, except `writeLiss`, which prints a banner.
 */
using System;

namespace Liss
{
    public class VM_Code
    {
        public VM_Code()
        {
           
        }

        /// <summary>
        /// Writes to standard output instead of returning a string, and each banner line starts
        /// with ";".
        /// </summary>
        public void writeLiss()
        {
            Console.WriteLine("\n\n;| ---------------------------------------------------- |");
            Console.WriteLine(";| CLISS Compiler. Version 1.0\t\t\t\t|");
            Console.WriteLine(";|\t\t\t\t\t\t\t|");
            Console.WriteLine(";| Authors: Jane Doe, John Roe\t\t|");
            Console.WriteLine(";| Date: September, 2006\t\t\t\t|");
            Console.WriteLine(";|\t\t\t\t\t\t\t|");
            Console.WriteLine(";| ---------------------------------------------------- |\n");
        }



        public string WriteLib()
        {
            return "#include <stdio.h>\n#include <stdlib.h>\n#include \"liss_bool.h\"\n#include \"liss_list.h\"\n#include \"liss_set.h\"\n";
        }

        public string WriteCaduceusLib()
        {
            return "/* THIS FILE WAS GENERATED TO BE USED IN CADUCEUS\n *\n */\n#include \"liss_caduceus_list.h\"\n#include \"liss_caduceus_set.h\"\n";
        }


        /// <summary>
        /// Appends one tab per level, so n = 3 gives three tabs, and n of zero or less gives an
        /// empty string.
        /// </summary>
        public string PrintIdent(int n)
        {
            int i; string indent = "";
            for (i = 0; i < n; i++)
            {
                indent += "\t";
            }
            return indent;
        }

        /// <summary>
        /// Returns only the signature line, so the caller must add the braces and body.
        /// </summary>
        public string WriteMain()
        {
           return "int main()\n";
        }

        public string WriteEnd()
        {          
          return "return 0;\n";
        }        

        /// <summary>
        /// Print helpers return complete statements ending in ";\n".
        /// </summary>
        public string printSequence(string name)
        {
            return "printList("+name+");\n";
        }

        public string printSet(string name)
        {
            return "printSet("+name+");\n";
        }

        /// <summary>
        /// Returns a bare expression with no semicolon, so it can be nested inside other calls or
        /// finished by the caller.
        /// </summary>
        public string Cons(string code, string name)
        {
            return "addElemList("+code+", "+name+")";
        }

        public string IndexSequence(string pos, string name)
        {
            return "getElemList(" + pos + ", " + name + ")";
        }

        public string Delete(string elem, string name)
        {
            return "remElemList("+elem+", "+name+")";
        }

        public string Copy(string src, string dest)
        {
            return "copyList(" + src + ", " + dest + ")";
        }

        /// <summary>
        /// Prefixes dest with "&amp;" so the C call receives its address; AssignSet("a", "b") gives
        /// "assignSet(a, &amp;b)".
        /// </summary>
        public string AssignSet(string src, string dest)
        {
            return "assignSet(" + src + ", &" + dest + ")";
        }

        public string IsInSet(string val, string s)
        {
            return "isInSet(" + val + ", " + s + ")";
        }

        public string InterceptionSet(string set1, string set2)
        {
            return "interceptionSet(" + set1 + ", " + set2 + ")";
        }

        public string UnionSet(string set1, string set2)
        {
            return "unionSet(" + set1 + ", " + set2 + ")";
        }

        public string IsMember(string elem, string name)
        {
            return "isMemberList(" + elem + ", " + name + ")";
        }
        public string LengthSequence(string name)
        {
            return "getSizeList(" + name+ ")";
        }
        public string IsEmpty(string name)
        {
            return "isEmptyList("+name+")";
        }
        public string Head(string name)
        {
            return "getHeadList("+name+")";
        }
        public string Tail(string name)
        {
            return "getTailList("+name+")";
        }

        /// <summary>
        /// Uses the "%d" format, so the value prints as an integer.
        /// </summary>
        public string printDefaultValue(string name)
        {
            return "printf(\"%d\", " + name + ");\n";
        }

        public string printBoolean(string name)
        {
            return "WriteBoolean(" + name + ");\n";
        }

        /// <summary>
        /// Passes the address of name to scanf and adds no terminator, like the other expression
        /// builders.
        /// </summary>
        public string Read( string name)
        {
            return "scanf(\"%d\", &" + name + ")";
        }

        public string printLn()
        {
            return "printf(\"\\n\");\n";
        }

        /// <summary>
        /// Pushi(5) yields "PUSHI 5\n"; the overload puts signal directly before the number, so
        /// ("-", 5) yields "PUSHI -5\n".
        /// </summary>
        public string Pushi(int num)
        {
            return "PUSHI "+num+"\n";
        }
        public string Pushi(String signal,int num)
        { return "PUSHI " + signal + num + "\n"; }

        /// <summary>
        /// The number is written as the operand of the instruction, and STOREL below follows the
        /// same pattern.
        /// </summary>
        public string StoreG(int num)
        {
            return "STOREG " + num + "\n";
        }
              
         public string StoreL(int num)
        {
            return "STOREL " + num + "\n";
        }
        public string Mul()
        {
            return "MUL\n";
        }
    }


    
}
