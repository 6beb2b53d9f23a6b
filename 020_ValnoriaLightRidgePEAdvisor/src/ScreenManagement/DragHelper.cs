using System;
using System.Runtime.InteropServices;

namespace Valnoria.LightRidge.PEAdvisor.ScreenManagement
{
	/// <summary>
	/// The drag image shown while a tree node is dragged, drawn by the common controls' image
	/// list functions. Where those are not there (not Windows), no image is drawn and the drag
	/// itself goes on.
	/// </summary>
	public class DragHelper
	{
		private static readonly bool _hasCommonControls = Environment.OSVersion.Platform == PlatformID.Win32NT;

		[DllImport("comctl32.dll", EntryPoint = "ImageList_BeginDrag")]
		private static extern bool BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot);

		[DllImport("comctl32.dll", EntryPoint = "ImageList_DragMove")]
		private static extern bool DragMove(int x, int y);

		[DllImport("comctl32.dll", EntryPoint = "ImageList_EndDrag")]
		private static extern void EndDrag();

		[DllImport("comctl32.dll", EntryPoint = "ImageList_DragEnter")]
		private static extern bool DragEnter(IntPtr hwndLock, int x, int y);

		[DllImport("comctl32.dll", EntryPoint = "ImageList_DragLeave")]
		private static extern bool DragLeave(IntPtr hwndLock);

		[DllImport("comctl32.dll", EntryPoint = "ImageList_DragShowNolock")]
		private static extern bool DragShowNolock(bool fShow);

		/// <summary>Starts the drag image; true when the drag may go on.</summary>
		public static bool ImageList_BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot)
		{
			return !_hasCommonControls || BeginDrag(himlTrack, iTrack, dxHotspot, dyHotspot);
		}

		public static bool ImageList_DragMove(int x, int y)
		{
			return !_hasCommonControls || DragMove(x, y);
		}

		public static void ImageList_EndDrag()
		{
			if (_hasCommonControls) EndDrag();
		}

		public static bool ImageList_DragEnter(IntPtr hwndLock, int x, int y)
		{
			return !_hasCommonControls || DragEnter(hwndLock, x, y);
		}

		public static bool ImageList_DragLeave(IntPtr hwndLock)
		{
			return !_hasCommonControls || DragLeave(hwndLock);
		}

		public static bool ImageList_DragShowNolock(bool fShow)
		{
			return !_hasCommonControls || DragShowNolock(fShow);
		}
	}
}
