/*
 * Declares the COM dispatch contract for an idle tracker (Init, Run and Stop) and a separate event
 * interface whose ReachMaxValueComputerIdle has the same shape as the OnReachMaxValueComputerIdle
 * delegate.
 */
using System;
using System.Runtime.InteropServices;
namespace syteTor
{
    public delegate void OnReachMaxValueComputerIdle();

	[
	Guid("F15DA734-6B14-44C0-8CA6-E0ABF2234603"),
	ComVisible(true),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
	]
	public interface IDWComputerIdleTracker
	{
		[DispId(1)]
		void Init(Int32 wHandle, Int32 Seconds);

		[DispId(2)]
		void Run();

		[DispId(3)]
		void Stop();
	}

	[
	Guid("F86FAC64-C0BB-49E0-90C0-7A3F99607818"),
	ComVisible(true),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
	]
	public interface IDWComputerIdleTrackerEvents
	{
		[DispId(1)]
		void ReachMaxValueComputerIdle();
	}
}
