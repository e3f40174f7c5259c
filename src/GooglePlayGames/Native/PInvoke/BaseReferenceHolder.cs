using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>
    /// Holds a native handle. Dispose hands it to the subclass's native dispose call once.
    /// </summary>
    abstract class BaseReferenceHolder : IDisposable
    {
        private IntPtr mSelfPointer;

        internal BaseReferenceHolder(IntPtr pointer)
        {
            mSelfPointer = pointer;
        }

        protected abstract void CallDispose(HandleRef selfPointer);

        internal HandleRef SelfPtr()
        {
            return new HandleRef(this, mSelfPointer);
        }

        public void Dispose()
        {
            if (mSelfPointer != IntPtr.Zero)
            {
                CallDispose(SelfPtr());
                mSelfPointer = IntPtr.Zero;
            }
        }
    }
}
