using System;
using System.Windows.Forms;
using Ixdalin.VideoSDK.CameoLib;

namespace Ixdalin.VideoSDK.AxCameoLib
{
    /// <summary>
    /// Windows Forms host of the Cameo video-display ActiveX control, written as the ActiveX importer
    /// writes it: the control's _ICameoEvents reach AxCameoEventMulticaster through a connection
    /// point, and the multicaster raises them here as OnMouseAction, OnKeyAction, OnVideoStatus and
    /// OnInformationChanged. The control's CLSID is not in these sources: the value below is a
    /// placeholder that must be replaced by the registered control's CLSID before use on Windows.
    /// </summary>
    [AxHost.Clsid("{" + AxCameo.CameoClsid + "}")]
    [System.ComponentModel.DesignTimeVisible(true)]
    public class AxCameo : AxHost
    {
        internal const string CameoClsid = "769C60AC-9C1C-42F0-B921-C0FAE7D101AF";

        private object ocx;

        private AxCameoEventMulticaster eventMulticaster;

        private ConnectionPointCookie cookie;

        public AxCameo()
            : base(CameoClsid)
        {
        }

        public event _ICameoEvents_MouseActionEventHandler OnMouseAction;

        public event _ICameoEvents_KeyActionEventHandler OnKeyAction;

        public event _ICameoEvents_VideoStatusEventHandler OnVideoStatus;

        public event _ICameoEvents_InformationChangedEventHandler OnInformationChanged;

        protected override void CreateSink()
        {
            this.eventMulticaster = new AxCameoEventMulticaster(this);
            this.cookie = new ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(_ICameoEvents));
        }

        protected override void DetachSink()
        {
            this.cookie?.Disconnect();
            this.cookie = null;
        }

        protected override void AttachInterfaces()
        {
            this.ocx = this.GetOcx();
        }

        internal void RaiseOnMouseAction(object sender, _ICameoEvents_MouseActionEvent e)
        {
            this.OnMouseAction?.Invoke(sender, e);
        }

        internal void RaiseOnKeyAction(object sender, _ICameoEvents_KeyActionEvent e)
        {
            this.OnKeyAction?.Invoke(sender, e);
        }

        internal void RaiseOnVideoStatus(object sender, _ICameoEvents_VideoStatusEvent e)
        {
            this.OnVideoStatus?.Invoke(sender, e);
        }

        internal void RaiseOnInformationChanged(object sender, _ICameoEvents_InformationChangedEvent e)
        {
            this.OnInformationChanged?.Invoke(sender, e);
        }
    }
}
