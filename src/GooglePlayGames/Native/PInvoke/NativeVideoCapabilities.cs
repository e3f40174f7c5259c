/*
 * Owns a native video-capabilities handle. FromPointer turns a zero pointer into null and wraps
 * any other pointer, and the base class's Dispose passes the handle once to
 * VideoCapabilities_Dispose, then zeroes it.
 */
using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>
    /// Wraps the native video capabilities handle.
    /// </summary>
    class NativeVideoCapabilities : BaseReferenceHolder
    {
        internal NativeVideoCapabilities(IntPtr selfPointer)
            : base(selfPointer)
        {
        }

        protected override void CallDispose(HandleRef selfPointer)
        {
            GooglePlayGames.Native.Cwrapper.VideoCapabilities.VideoCapabilities_Dispose(selfPointer);
        }

        internal static NativeVideoCapabilities FromPointer(IntPtr pointer)
        {
            if (pointer.Equals(IntPtr.Zero))
            {
                return null;
            }
            return new NativeVideoCapabilities(pointer);
        }
    }
}
