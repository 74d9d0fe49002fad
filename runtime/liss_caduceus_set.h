/* liss_caduceus_set.h: LISS sets, with nothing of input or output.
 * A set is defined by comprehension, {x | condition}, from the strings that cliss writes:
 * the bound name, then the condition's text. Membership evaluates that condition
 * (integers, the bound name, + - * /, comparisons, && || !, parentheses) for the value.
 * A union or an intersection holds its two sets; NULL is the empty set. */
#ifndef LISS_CADUCEUS_SET_H
#define LISS_CADUCEUS_SET_H
#include <stdlib.h>
#include <string.h>

typedef const char *sElem;
enum { LISS_COMPREHENSION, LISS_UNION, LISS_INTERSECTION };
typedef struct liss_set { int kind; sElem name, condition; struct liss_set *left, *right; } *set;

static set newSet(sElem *definition, int n)
{
	set s = malloc(sizeof *s);
	s->kind = LISS_COMPREHENSION;
	s->name = n > 0 ? definition[0] : "";
	s->condition = n > 1 ? definition[1] : "false";
	s->left = s->right = NULL;
	return s;
}

static set joinSet(int kind, set set1, set set2)
{
	set s = malloc(sizeof *s);
	s->kind = kind;
	s->name = s->condition = NULL;
	s->left = set1;
	s->right = set2;
	return s;
}

static set unionSet(set set1, set set2)
{
	return joinSet(LISS_UNION, set1, set2);
}

static set interceptionSet(set set1, set set2)
{
	return joinSet(LISS_INTERSECTION, set1, set2);
}

static void assignSet(set src, set *dest)
{
	*dest = src;
}

/* ---- evaluation of a condition's text, by recursive descent, with C's precedence ---- */
typedef struct { const char *p; sElem name; int value; } liss_cursor;

static int setOr(liss_cursor *c);

static void setSkip(liss_cursor *c)
{
	while (*c->p == ' ' || *c->p == '\t' || *c->p == '\n')
		c->p++;
}

static int setMatch(liss_cursor *c, const char *op)
{
	size_t n = strlen(op);
	setSkip(c);
	if (strncmp(c->p, op, n) != 0)
		return 0;
	/* "<" is not the start of "<=", "=" not of "==", "!" not of "!=" */
	if (n == 1 && c->p[1] == '=' && strchr("<>!=", op[0]))
		return 0;
	c->p += n;
	return 1;
}

static int setPrimary(liss_cursor *c)
{
	int v = 0;
	setSkip(c);
	if (setMatch(c, "!"))
		return !setPrimary(c);
	if (setMatch(c, "-"))
		return -setPrimary(c);
	if (setMatch(c, "(")) {
		v = setOr(c);
		setMatch(c, ")");
		return v;
	}
	if (*c->p >= '0' && *c->p <= '9') {
		while (*c->p >= '0' && *c->p <= '9')
			v = 10 * v + (*c->p++ - '0');
		return v;
	}
	{
		const char *start = c->p;
		size_t n;
		while ((*c->p >= 'a' && *c->p <= 'z') || (*c->p >= 'A' && *c->p <= 'Z') || (*c->p >= '0' && *c->p <= '9') || *c->p == '_')
			c->p++;
		n = (size_t)(c->p - start);
		if (n == strlen(c->name) && strncmp(start, c->name, n) == 0)
			return c->value;
		if (n == 4 && strncmp(start, "true", 4) == 0)
			return 1;
		if (n == 0 && *c->p)
			c->p++; /* a character that no rule reads */
		return 0;
	}
}

static int setMul(liss_cursor *c)
{
	int v = setPrimary(c), w;
	for (;;) {
		if (setMatch(c, "*"))
			v *= setPrimary(c);
		else if (setMatch(c, "/")) {
			w = setPrimary(c);
			v = w ? v / w : 0;
		} else
			return v;
	}
}

static int setAdd(liss_cursor *c)
{
	int v = setMul(c);
	for (;;) {
		if (setMatch(c, "+"))
			v += setMul(c);
		else if (setMatch(c, "-"))
			v -= setMul(c);
		else
			return v;
	}
}

static int setRel(liss_cursor *c)
{
	int v = setAdd(c);
	for (;;) {
		if (setMatch(c, "<="))
			v = v <= setAdd(c);
		else if (setMatch(c, ">="))
			v = v >= setAdd(c);
		else if (setMatch(c, "<"))
			v = v < setAdd(c);
		else if (setMatch(c, ">"))
			v = v > setAdd(c);
		else if (setMatch(c, "=="))
			v = v == setAdd(c);
		else if (setMatch(c, "!="))
			v = v != setAdd(c);
		else
			return v;
	}
}

static int setAnd(liss_cursor *c)
{
	int v = setRel(c);
	while (setMatch(c, "&&"))
		v = setRel(c) && v;
	return v;
}

static int setOr(liss_cursor *c)
{
	int v = setAnd(c);
	while (setMatch(c, "||"))
		v = setAnd(c) || v;
	return v;
}

/* v in s */
static int isInSet(int v, set s)
{
	liss_cursor c;
	if (s == NULL)
		return 0;
	switch (s->kind) {
	case LISS_UNION:
		return isInSet(v, s->left) || isInSet(v, s->right);
	case LISS_INTERSECTION:
		return isInSet(v, s->left) && isInSet(v, s->right);
	default:
		c.p = s->condition;
		c.name = s->name;
		c.value = v;
		return setOr(&c);
	}
}

#endif
