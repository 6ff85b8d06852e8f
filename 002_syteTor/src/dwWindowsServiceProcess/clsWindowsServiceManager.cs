/*
 * Holds only a service status enum: values 1 to 7 follow the Windows service state numbering, with
 * 0 for a state that is not known.
 */
namespace syteTor.dwWindowsServiceProcess
{
    public class clsWindowsServiceManager
    {
        /// <summary>
        /// State of windows service
        /// </summary>
        public enum enmDWWindowsServiceStatus
        {
            Unknown = 0,
            Stopped = 1,
            StartPending = 2,
            StopPending = 3,
            Running = 4,
            ContinuePending = 5,
            PausePending = 6,
            Paused = 7
        }
    }
}
