/*
 * Routes scan UI updates to one static delegate shared by every SSMonitor instance, and starts and
 * stops native processing through Module1.
 */
using ATL;

public delegate void CallbackUIData(TSSMonUIData uiData);

namespace SSMonitorNS
{
    public class SSMonitor
    {
        public static CallbackUIData ssMonitorCallback;

        //Callback method
        public static void CallCallback(TSSMonUIData ssMonData)
        {
            // Throws NullReferenceException if no delegate has been assigned yet.
            ssMonitorCallback(ssMonData);
        }

        //SSMonitor APIs...

        //Start SSMonitor method
        public void StartSSMonitor()
        {
            TSSMonUIData uiData = new TSSMonUIData();
            // Sends an empty update before native setup, so the callback must be set before
            // starting.
            ssMonitorCallback(uiData);
            
            Module1.ProcessInit();

            // Registration runs only after ProcessInit has returned.
            Module1.RegisterMonitor(1);
        }

        //Stop Scan method
        public void StopScan(int scanSession)
        {
            Module1.SendStopScan(scanSession);
        }

        //Stop SSMonitor method
        public void StopSSMonitor()
        {
            Module1.ProcessUnInit();
        }
    }
}
