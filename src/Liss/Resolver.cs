namespace Liss
{
	/** The grammar's conflict resolvers: they look ahead with the scanner that Main hands in. **/
	public class Resolver
	{
		Scanner scanner;

		public Resolver(Scanner scanner1)
		{
			scanner = scanner1;
		}

		/** The name in the lookahead is followed by '(': a subprogram call. **/
		public bool IsCall()
		{
			// ResetPeek first, so Peek gives the token right after the lookahead whatever earlier
			// peeks have read.
			scanner.ResetPeek();
			return scanner.Peek().val == "(";
		}

		/** The ',' in the lookahead is followed by a number: one more size of an array type, not the next argument. **/
		public bool IsSize()
		{
			scanner.ResetPeek();
			return scanner.Peek().kind == Parser._number;
		}
	}
}
