/*
 * Forwards the first command-line argument to the main window of a running MelnoDorUp process as a
 * WM_COPYDATA message. Main prefixes the argument with "0 " and SendMsg turns it into
 * "0#<argument", copied into unmanaged ANSI memory held by the shared static CdsMsg. Nothing is
 * sent without an argument or a running target.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MelbeRio
{
	public static class Program
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}
		public const int WM_COPYDATA = 0x004a;
		public static COPYDATASTRUCT CdsMsg;
		public static IntPtr iPtrForCdsMsg;
		public static String GetParameter;
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam,ref COPYDATASTRUCT lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		[STAThread]
		public static void Main(string[] arg)
		{


			if (arg.Length != 0)
			{
				CdsMsg.dwData = (IntPtr)12;
				CdsMsg.lpData =
				  System.Runtime.InteropServices.Marshal.
					AllocCoTaskMem(1024);

				iPtrForCdsMsg =
				  System.Runtime.InteropServices.Marshal.
					AllocCoTaskMem(System.Runtime.InteropServices.
					  Marshal.SizeOf(CdsMsg));
				SendMsg("0 " + arg[0]);
				// SendMsg replaces CdsMsg.lpData, so this frees the string copy after a send, or
				// the 1024-byte block when no target process was found.
				System.Runtime.InteropServices.Marshal.
				  FreeCoTaskMem(CdsMsg.lpData);
				System.Runtime.InteropServices.Marshal.
				  FreeCoTaskMem(iPtrForCdsMsg);

			}

		}
		
		public static void SendMsg(String parameter)
		{
			Process[] existing_processes = Process.
			  GetProcessesByName("MelnoDorUp");
			if (existing_processes.Length < 1)
			{
				// Program is not running.
				return;
			}
			if (parameter != "")
			{
				String[] arg = parameter.Split(new char[] { ' ' }, 2);
				// The split above is limited to two parts, so a path with spaces stays whole.
				// For example, "0 C:\a b.txt" becomes "0#<C:\a b.txt".
				String sendData = arg[0]+"#<"+arg[1];
				CdsMsg.dwData = existing_processes[0].MainWindowHandle;
				Marshal.FreeCoTaskMem(CdsMsg.lpData);
				CdsMsg.lpData =
				Marshal.StringToCoTaskMemAnsi(sendData);
				// cbData counts the bytes that StringToCoTaskMemAnsi wrote, with the terminating null.
				CdsMsg.cbData = 0;
				// For "0#<a" the loop reads four characters and the null, leaving cbData at 5.
				while (Marshal.ReadByte(CdsMsg.lpData, CdsMsg.cbData++) != 0)
				{
				}

				// SendMessage returns only after the target window handles the message, so Main
				// can free lpData afterwards.
				SendMessage(existing_processes[0].MainWindowHandle, WM_COPYDATA,
				IntPtr.Zero, ref CdsMsg);
			}
		}

	}
}
