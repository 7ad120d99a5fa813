/* Stand-in for dproxy.dll, the host of the native plug-in windows: there are no plug-ins here, so it
 * loads no window and offers no actions. */
#include <stdint.h>

void *LoadTool(void *parent, void *target, const uint16_t *library, const uint16_t *plugin) { return 0; }
void *SetToolParent(void *parent, void *target, const uint16_t *library) { return 0; }
void ModuleCommToPlugin(const uint16_t *xml) { }
void SelectNext(void) { }

/* An empty action list (read as a string of either width). */
void *GetActions(int type, const uint16_t *library)
{
	static const uint32_t none = 0;
	return (void *)&none;
}
