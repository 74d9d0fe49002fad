/* liss_list.h: LISS sequences (liss_caduceus_list.h) and their printing. */
#ifndef LISS_LIST_H
#define LISS_LIST_H
#include <stdio.h>
#include "liss_caduceus_list.h"

/* prints <<1,2,3>> */
static void printList(list s)
{
	int i;
	printf("<<");
	for (i = 0; i < s->size; i++)
		printf(i ? ",%d" : "%d", s->items[i]);
	printf(">>");
}

#endif
