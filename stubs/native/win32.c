/* Stand-ins for the Win32 calls that Mono lacks: user32 repaint and caret requests (Mono draws by itself)
 * and mpr network connections (every host answers as one that cannot be reached). */
#include <stdint.h>

#define ERROR_BAD_NETPATH 53
#define ERROR_NOT_CONNECTED 2250

int InvalidateRgn(void *window, void *region, int erase) { return 1; }
int UpdateWindow(void *window) { return 1; }
int HideCaret(void *window) { return 1; }

int WNetAddConnection2W(void *resource, const uint16_t *password, const uint16_t *user, int flags)
{
	return ERROR_BAD_NETPATH;
}

int WNetCancelConnection2W(const uint16_t *name, int flags, int force)
{
	return ERROR_NOT_CONNECTED;
}
