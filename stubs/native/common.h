/* Shared helpers of the native stand-ins (built into build/libstubs.so). */
#include <stdint.h>
#include <stddef.h>

/* The folder of this library (the build output), with a trailing slash. */
const char *stubs_home(void);
/* UTF-16 (what CharSet.Unicode passes) to UTF-8; NULL gives "". */
void stubs_utf8(const uint16_t *text, char *out, size_t size);
