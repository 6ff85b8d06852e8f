/*
 * Declares the late-bound COM contract for assorted system helpers: a last-error text and clear
 * pair, sound playback from a URL, the computer name, and printer queries and changes.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace syteTor
{
	[Guid("455C7591-7E1C-458E-A782-AC0D4002E84F"),
	ComVisible(true),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)	]
	public interface ISystemFunctions
	{
		/// <summary>
		/// IDispatch clients bind to these DispId numbers, so each must stay unique and unchanged.
		/// </summary>
		[DispId(1)]
		String GetLastError();
		[DispId(2)]
		void ClearError();

		[DispId(3)]
		Boolean PlayWavFromUrl(String WavUrl);

		[DispId(4)]
		String GetComputerName();

		[DispId(5)]
		bool IsPrinterOwnedByUser(string strPrinterName);

		[DispId(6)]
		bool SetDefaultPrinterByName(string strPrinterName);

		[DispId(7)]
		string GetDefaultPrinter();

		[DispId(8)]
		String MaskRedirectPrinter(String printerName);

		[DispId(9)]
		String DeMaskRedirectPrinter(String maskedPrinterName);

		[DispId(10)]
		string[] GetInstalledPrinters();
	}
}
