/*
 * Holds one symbol-table record (name, class, type, size, address, initial values, dimension,
 * level) that can link to another record through next, and turns its initial values into VM push
 * instructions. ToString follows the next chain to the first level-0 record and formats it with
 * asString. asLocal formats initial values the same way for any non-Set type.
 */
using System;
using System.Collections;
namespace Liss
{
	public class Entry
	{
		public string name;
		public string classO;
		public string type;
		public int size;
		public int memAdress;
		public Object initValues;
		public Object dim;
		public int level;
		public string initCode;
		public Entry next;
		public Object numArgs;
		public ArrayList glVars;

		public VM_Code genCode = new VM_Code();

		public Entry()
		{
		}

		public Entry(string name1, string classO1, string type1, int size1,
					  int memAdress1, Object initValues1, Object dim1,
					  int level1, Entry next1)
		{
			name = name1;
			classO = classO1;
			type = type1;
			size = size1;
			memAdress = memAdress1;
			initValues = initValues1;
			dim = dim1;
			level = level1;
			next = next1;
		}

		/// <summary>
		/// Returns the text of the first record along the next chain whose level is 0, or an empty
		/// string if the chain ends first.
		/// </summary>
		override public string ToString()
		{
			string s = "";
			if (level == 0)
			{
				s = this.asString();
			}
			else if (next != null)
			{
				s = next.ToString();
			}
			return s;
		}

		public string asString()
		{
			string s = "";
			// Set records yield an empty string. Sequence records emit initValues.ToString()
			// unchanged. Any other initValues is a boxed int or an ArrayList of ints, so {1, 2}
			// becomes Pushi(1) followed by Pushi(2) and then a newline.
			if (!type.Equals("Set"))
			{
				if (!type.Equals("Sequence"))
				{
					if (!(initValues.GetType().Name.Equals("ArrayList")))
					{
						s = genCode.Pushi((int)initValues);
					}
					else
					{
						ArrayList vals = (ArrayList)initValues;
						for (int i = 0; i < vals.Count; i++)
						{
							s += (genCode.Pushi((int)vals[i]));
						}
					}
				}
				else s = initValues.ToString();
				s += "\n";
			}
			return s;
		}

	   public string asLocal(int count)
		   {
			   string s = "";
			   // Unlike asString, Sequence is not special-cased here.
			   if ((!type.Equals("Set")))
			   {
					   if (!(initValues.GetType().Name.Equals("ArrayList")))
					   {
						   s = genCode.Pushi((int)initValues);
					   }
					   else
					   {
						   ArrayList vals = (ArrayList)initValues;
						   for (int i = 0; i < vals.Count; i++)
						   {
							   s += (genCode.Pushi((int)vals[i]));
						   }
					   }
				   return s + "\n";
			   }
			   return "";
		   }
	}
}
