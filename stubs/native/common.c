/* Shared helpers of the native stand-ins. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include "common.h"

const char *stubs_home(void)
{
	static char home[4096];
	if (!home[0]) {
		Dl_info info;
		char *slash;
		if (dladdr((void *)stubs_home, &info) && info.dli_fname)
			strncpy(home, info.dli_fname, sizeof(home) - 1);
		slash = strrchr(home, '/');
		if (slash)
			slash[1] = 0;
		else
			strcpy(home, "./");
	}
	return home;
}

void stubs_utf8(const uint16_t *text, char *out, size_t size)
{
	size_t n = 0;
	while (text && *text && n + 4 < size) {
		uint32_t c = *text++;
		if (c >= 0xD800 && c < 0xDC00 && *text >= 0xDC00 && *text < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (*text++ - 0xDC00);
		if (c < 0x80)
			out[n++] = (char)c;
		else if (c < 0x800) {
			out[n++] = (char)(0xC0 | c >> 6);
			out[n++] = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			out[n++] = (char)(0xE0 | c >> 12);
			out[n++] = (char)(0x80 | (c >> 6 & 0x3F));
			out[n++] = (char)(0x80 | (c & 0x3F));
		} else {
			out[n++] = (char)(0xF0 | c >> 18);
			out[n++] = (char)(0x80 | (c >> 12 & 0x3F));
			out[n++] = (char)(0x80 | (c >> 6 & 0x3F));
			out[n++] = (char)(0x80 | (c & 0x3F));
		}
	}
	out[n] = 0;
}
