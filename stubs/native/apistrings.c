/* Stand-in for the product's string DLL (apistrings.dll), for the report exporter, whose head block needs an
 * answer: branding strings are hidden, so each comes back empty (as LsapiDotnet's do). */
#include <stdint.h>

int LoadBrandingString(int id, uint16_t *buffer, int count)
{
	if (buffer && count > 0)
		buffer[0] = 0;
	return 0;
}
