/* liss_set.h: LISS sets (liss_caduceus_set.h) and their printing. */
#ifndef LISS_SET_H
#define LISS_SET_H
#include <stdio.h>
#include "liss_caduceus_set.h"

/* prints the set's definition: {x | x > 2}, a union as A ++ B, an intersection as A ** B, the empty set as {} */
static void printSet(set s)
{
	if (s == NULL)
		printf("{}");
	else if (s->kind == LISS_COMPREHENSION)
		printf("{%s | %s}", s->name, s->condition);
	else {
		printf("(");
		printSet(s->left);
		printf(s->kind == LISS_UNION ? " ++ " : " ** ");
		printSet(s->right);
		printf(")");
	}
}

#endif
