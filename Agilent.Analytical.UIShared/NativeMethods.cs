/*
 * Holds a platform-invoke declaration for the Win32 SendMessage function in user32.dll, which
 * sends a window message synchronously and returns the handler's result.
 */
namespace Agilent.Analytical.UIShared
{
	using System.Runtime.InteropServices;  // for DLLImport

	public static class NativeMethods
	{
		#region using System.Runtime.InteropServices; // for DLLImport
		[DllImport("user32.dll")]
		internal static extern System.IntPtr SendMessage(System.Runtime.InteropServices.HandleRef hWnd, uint Msg, System.IntPtr wParam, System.IntPtr lParam);
		#endregion //using System.Runtime.InteropServices; // for DLLImport
	}
}
