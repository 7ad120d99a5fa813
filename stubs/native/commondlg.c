/* Stand-in for commondlg.dll, the native dialogs that show a patch bulletin's details: there is no
 * native UI here, so it shows nothing. */
#include <stdint.h>

void DisplayPatchInfoExNoOwner(const uint16_t *qNumber, const uint16_t *title, const uint16_t *catalogFile) { }
