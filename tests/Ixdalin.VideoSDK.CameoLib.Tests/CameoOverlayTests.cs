using System;
using System.Runtime.InteropServices;
using Ixdalin.VideoSDK.CameoLib;
using Xunit;

namespace Ixdalin.VideoSDK.CameoLib.Tests
{
    public class CameoOverlayTests
    {
        /// <summary>
        /// Stands for the native overlay object: it implements ICameoOverlay only, as CameoOverlayClass declares.
        /// </summary>
        private sealed class Overlay : ICameoOverlay
        {
            public void GetSize(out int pWidth, out int pHeigth) { pWidth = 0; pHeigth = 0; }

            public void SetVcaDisplayMode(bool vbVcaEnabled) { }

            public void SetOverlay(ref byte pBitmap, ref byte pRegion, bool vbSignalOutput) { }
        }

        [Fact]
        public void NativeOverlay_AnswersOnlyForItsOwnInterface()
        {
            IntPtr unknown = Marshal.GetIUnknownForObject(new Overlay());
            try
            {
                Assert.Equal(0, QueryInterface(unknown, typeof(ICameoOverlay).GUID));
                Assert.NotEqual(0, QueryInterface(unknown, typeof(_ICameoOverlay).GUID));
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        private static int QueryInterface(IntPtr unknown, Guid iid)
        {
            IntPtr pointer;
            int hresult = Marshal.QueryInterface(unknown, ref iid, out pointer);
            if (pointer != IntPtr.Zero)
            {
                Marshal.Release(pointer);
            }
            return hresult;
        }
    }
}
