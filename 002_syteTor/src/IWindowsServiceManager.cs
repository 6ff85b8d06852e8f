/*
 * Declares the COM dispatch contract for controlling one Windows service. Init names the service,
 * Stop and Start act on it, and status comes back as clsWindowsServiceManager's status enum.
 */
using syteTor.dwWindowsServiceProcess;
using System;
using System.Runtime.InteropServices;

namespace syteTor
{
    [
	Guid("22AE66E7-EE7C-480B-9B31-296518374C3D"),
	ComVisible(true),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
	]
    public interface IWindowsServiceManager
    {
		[DispId(1)]
		String GetLastError();
		[DispId(2)]
		void ClearError();

		[DispId(3)]
		bool Init(string ServiceName, int TimeOut = 60000);
		/// <summary>
		/// Stop also reports through the ref flag, not only through its return value.
		/// </summary>
		[DispId(4)]
		bool Stop(ref bool lWasRunned);
		[DispId(5)]
		bool Start(object oParams);
		[DispId(6)]
		clsWindowsServiceManager.enmDWWindowsServiceStatus GetLastStatus();
		[DispId(7)]
		clsWindowsServiceManager.enmDWWindowsServiceStatus GetCurrentSatus();
	}
}
