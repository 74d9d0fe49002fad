/* liss_caduceus_list.h: LISS sequences, lists of integers, with nothing of input or output.
 * Every operation but copyList gives a new list and leaves its arguments as they are. */
#ifndef LISS_CADUCEUS_LIST_H
#define LISS_CADUCEUS_LIST_H
#include <stdlib.h>

typedef int elem;
typedef struct liss_list { int size, capacity; elem *items; } *list;

static list newList(void)
{
	list l = malloc(sizeof *l);
	l->size = 0;
	l->capacity = 0;
	l->items = NULL;
	return l;
}

static void appendList(list l, elem x)
{
	if (l->size == l->capacity) {
		l->capacity = l->capacity ? 2 * l->capacity : 8;
		l->items = realloc(l->items, l->capacity * sizeof *l->items);
	}
	l->items[l->size++] = x;
}

static list newInitList(elem *items, int n)
{
	list l = newList();
	int i;
	for (i = 0; i < n; i++)
		appendList(l, items[i]);
	return l;
}

/* cons(x, s): s with x in front */
static list addElemList(elem x, list s)
{
	list l = newList();
	int i;
	appendList(l, x);
	for (i = 0; i < s->size; i++)
		appendList(l, s->items[i]);
	return l;
}

/* del(x, s): s without its first x */
static list remElemList(elem x, list s)
{
	list l = newList();
	int i, found = 0;
	for (i = 0; i < s->size; i++) {
		if (!found && s->items[i] == x)
			found = 1;
		else
			appendList(l, s->items[i]);
	}
	return l;
}

static elem getHeadList(list s)
{
	return s->size > 0 ? s->items[0] : 0;
}

static list getTailList(list s)
{
	list l = newList();
	int i;
	for (i = 1; i < s->size; i++)
		appendList(l, s->items[i]);
	return l;
}

/* s[i], 0 first */
static elem getElemList(int i, list s)
{
	return i >= 0 && i < s->size ? s->items[i] : 0;
}

static int getSizeList(list s)
{
	return s->size;
}

static int isEmptyList(list s)
{
	return s->size == 0;
}

static int isMemberList(elem x, list s)
{
	int i;
	for (i = 0; i < s->size; i++)
		if (s->items[i] == x)
			return 1;
	return 0;
}

/* copy(src, dest): dest becomes an independent copy of src */
static void copyList(list src, list dest)
{
	int i;
	if (src == dest)
		return;
	dest->size = 0;
	for (i = 0; i < src->size; i++)
		appendList(dest, src->items[i]);
}

#endif
