/* Stand-ins for the product's version DLL (no newer build is known here) and SQL helper DLL (the
 * report database is the SQLite file in the data folder, whatever is asked for). */
#include <stdio.h>
#include "common.h"

int IsLatestProductBuildInstalled(void)
{
	return 0;
}

int TroubleShooterData(const char *name, char *value)
{
	snprintf(value, 1024, "Data Source=%sData/scans.db;Version=3;", stubs_home());
	return 1;
}
