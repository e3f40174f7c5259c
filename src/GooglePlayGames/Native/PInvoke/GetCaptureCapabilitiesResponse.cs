/*
 * Wraps a native capture-capabilities response handle. FromPointer turns a zero pointer into null
 * rather than an object, the getters read the status and the video capabilities through native
 * calls on the held pointer, and disposal releases the native response.
 */
using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.PInvoke
{
    class GetCaptureCapabilitiesResponse : BaseReferenceHolder
    {
        internal GetCaptureCapabilitiesResponse(IntPtr selfPointer)
            : base(selfPointer)
        {
        }

        protected override void CallDispose(HandleRef selfPointer)
        {
            GooglePlayGames.Native.Cwrapper.VideoManager.VideoManager_GetCaptureCapabilitiesResponse_Dispose(SelfPtr());
        }

        internal Cwrapper.CommonErrorStatus.ResponseStatus GetStatus()
        {
            return GooglePlayGames.Native.Cwrapper.VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetStatus(SelfPtr());
        }

        internal bool RequestSucceeded()
        {
            // Positive status values count as success; zero and negative values count as failure.
            return GetStatus() > 0;
        }

        internal NativeVideoCapabilities GetData()
        {
            // The returned capabilities object is built from a second pointer that the native
            // response hands out.
            return NativeVideoCapabilities.FromPointer(
                GooglePlayGames.Native.Cwrapper.VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(SelfPtr()));
        }

        internal static GetCaptureCapabilitiesResponse FromPointer(IntPtr pointer)
        {
            if (pointer.Equals(IntPtr.Zero))
            {
                return null;
            }
            return new GetCaptureCapabilitiesResponse(pointer);
        }
    }
}
