/*
 * Holds one device type choice: its display name, its DeviceType value and the filter Guid tied to
 * it.
 */
namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    using System;
    using Ixdalin.RcpProxy.Events;

    public class DeviceTypeItem
    {
        public string DeviceTypeName { get; set; }

        public DeviceType DeviceType { get; internal set; }

        public Guid DeviceFilterId { get; set; }
    }
}
