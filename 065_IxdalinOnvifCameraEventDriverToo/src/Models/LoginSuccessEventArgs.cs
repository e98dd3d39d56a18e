/*
 * Event data pairing login details with an IVsgRcpManager; the constructor sets both, and handlers
 * can only read them.
 */
using System;
using Ixdalin.RcpProxy;

namespace Ixdalin.OnvifCameraEventDriverTool.Models
{
    public class LoginSuccessEventArgs : EventArgs
    {
        public VsgLoginDetail VsgLoginData { get; private set; }

        public IVsgRcpManager RcpManager { get; private set; }

        public LoginSuccessEventArgs(VsgLoginDetail vsgData, IVsgRcpManager manager)
        {
            this.VsgLoginData = vsgData;
            this.RcpManager = manager;
        }
    }
}
