/*
 * Checks the capture-capabilities response wrapper against response blocks laid out in unmanaged
 * memory the way the stub Cwrapper reads them. The stub's Freed list shows which handles reached a
 * native dispose call.
 */
using System;
using System.Runtime.InteropServices;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using Xunit;

public class CaptureCapabilitiesTests
{
	// A response block as the native SDK lays it out: the status, then the capabilities pointer.
	private static IntPtr Response(CommonErrorStatus.ResponseStatus status, IntPtr capabilities)
	{
		IntPtr block = Marshal.AllocHGlobal(2 * IntPtr.Size);
		Marshal.WriteInt32(block, (int)status);
		Marshal.WriteIntPtr(block, IntPtr.Size, capabilities);
		return block;
	}

	[Fact]
	public void ValidResponseGivesCapabilitiesAndDisposesThroughTheNativeCalls()
	{
		IntPtr capabilities = Marshal.AllocHGlobal(8);
		// A VALID_BUT_STALE status is expected to count as success.
		IntPtr block = Response(CommonErrorStatus.ResponseStatus.VALID_BUT_STALE, capabilities);
		GetCaptureCapabilitiesResponse response = GetCaptureCapabilitiesResponse.FromPointer(block);

		Assert.True(response.RequestSucceeded());
		NativeVideoCapabilities data = response.GetData();
		Assert.Equal(capabilities, data.SelfPtr().Handle);

		data.Dispose();
		response.Dispose();
		// A second Dispose on the same response.
		response.Dispose();
		Assert.Contains(capabilities, NativeHandles.Freed);
		// Single requires the block to appear exactly once in Freed, so the repeated Dispose above
		// must not have freed it again.
		Assert.Single(NativeHandles.Freed, block);
	}

	[Fact]
	public void ErrorStatusFailsAndZeroPointersGiveNull()
	{
		// An error status paired with a zero capabilities pointer.
		GetCaptureCapabilitiesResponse response = GetCaptureCapabilitiesResponse.FromPointer(Response(CommonErrorStatus.ResponseStatus.ERROR_TIMEOUT, IntPtr.Zero));

		Assert.Equal(CommonErrorStatus.ResponseStatus.ERROR_TIMEOUT, response.GetStatus());
		Assert.False(response.RequestSucceeded());
		Assert.Null(response.GetData());
		// A zero response pointer gives null rather than a wrapper.
		Assert.Null(GetCaptureCapabilitiesResponse.FromPointer(IntPtr.Zero));
		response.Dispose();
	}
}
