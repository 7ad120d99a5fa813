// Stand-in for the native half of the scan monitor (the C++/CLI module compiled beside ATL): it would
// register with the scanner service and pass its progress records to SSMonitor.CallCallback. No scanner
// runs here, so registering, stopping a scan and shutting down do nothing and no record arrives.
internal static class Module1
{
	internal static unsafe void CopyHandle(ATL.NativeHandle* s, ATL.NativeHandle* t)
	{
		*t = *s;
	}

	internal static unsafe void ReleaseHandle(ATL.NativeHandle* s)
	{
		*s = default(ATL.NativeHandle);
	}

	internal static void ProcessInit()
	{
	}

	internal static void RegisterMonitor(int monitorType)
	{
	}

	internal static void SendStopScan(int scanSession)
	{
	}

	internal static void ProcessUnInit()
	{
	}
}
