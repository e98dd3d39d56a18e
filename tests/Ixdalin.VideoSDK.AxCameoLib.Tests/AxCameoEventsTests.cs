using System.Collections.Generic;
using Ixdalin.VideoSDK.AxCameoLib;
using Ixdalin.VideoSDK.CameoLib;
using Xunit;

namespace Ixdalin.VideoSDK.AxCameoLib.Tests
{
    /// <summary>
    /// The Cameo ActiveX control does not run here; the tests call the sink the control calls
    /// (AxCameoEventMulticaster, the _ICameoEvents implementation) and watch the AxCameo events.
    /// </summary>
    public class AxCameoEventsTests
    {
        [Fact]
        public void ControlEvents_AreRaisedOnTheHost_WithTheHostAsSender()
        {
            using (var host = new AxCameo())
            {
                var seen = new List<string>();
                host.OnMouseAction += (s, e) => seen.Add($"mouse {e.evt} {e.wParam} {e.lParam} {ReferenceEquals(s, host)}");
                host.OnKeyAction += (s, e) => seen.Add($"key {e.evt} {e.wParam} {e.lParam} {ReferenceEquals(s, host)}");
                host.OnVideoStatus += (s, e) => seen.Add($"status {e.status} {e.param1} {e.param2}");
                host.OnInformationChanged += (s, e) => seen.Add($"info {e.info == null}");
                _ICameoEvents sink = new AxCameoEventMulticaster(host);

                sink.MouseAction((MouseEventEnum)1, 10, 20);
                sink.KeyAction((KeyEventEnum)2, 65UL, 0UL);
                sink.VideoStatus((VideoStatusEnum)3, "a", 7);
                sink.InformationChanged(null);

                Assert.Equal(new[] { "mouse 1 10 20 True", "key 2 65 0 True", "status 3 a 7", "info True" }, seen);
            }
        }
    }
}
