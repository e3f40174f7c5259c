// Stand-in for the Play Games native SDK's calls that the wrapper makes. A response handle points to
// an unmanaged block: the status (int) at 0 and a pointer to a capabilities block at IntPtr.Size.
// The dispose calls free the block they are given and list it in Freed.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.Cwrapper
{
	public static class CommonErrorStatus
	{
		public enum ResponseStatus
		{
			VALID = 1,
			VALID_BUT_STALE = 2,
			ERROR_INTERNAL = -2,
			ERROR_TIMEOUT = -5,
		}
	}

	public static class NativeHandles
	{
		public static readonly List<IntPtr> Freed = new List<IntPtr>();

		internal static void Free(HandleRef self)
		{
			Marshal.FreeHGlobal(self.Handle);
			Freed.Add(self.Handle);
		}
	}

	public static class VideoManager
	{
		public static CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self)
		{
			return (CommonErrorStatus.ResponseStatus)Marshal.ReadInt32(self.Handle);
		}

		public static IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(HandleRef self)
		{
			return Marshal.ReadIntPtr(self.Handle, IntPtr.Size);
		}

		public static void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self)
		{
			NativeHandles.Free(self);
		}
	}

	public static class VideoCapabilities
	{
		public static void VideoCapabilities_Dispose(HandleRef self)
		{
			NativeHandles.Free(self);
		}
	}
}
