/* liss_bool.h: the booleans of the C that cliss writes (true is 1, false is 0). */
#ifndef LISS_BOOL_H
#define LISS_BOOL_H
#include <stdio.h>

static void WriteBoolean(int b)
{
	printf("%s", b ? "true" : "false");
}

#endif
