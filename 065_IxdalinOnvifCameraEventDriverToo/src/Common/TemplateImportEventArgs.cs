/*
 * Event data for importing a mapping template. The parsed mapping and its filename, vendor and
 * model are fixed at construction, while Cancel and HasSimilarDevices are writable flags that
 * handlers can set.
 */
using System;
using Ixdalin.OnvifCameraEventDriverTool.Models;

namespace Ixdalin.OnvifCameraEventDriverTool.Common
{
    public class TemplateImportEventArgs : EventArgs
    {
        public TemplateImportEventArgs(OnvifMapping onvifMapping, string filename, string vendor, string model)
        {
            DeviceEventMap = onvifMapping;
            Filename = filename;
            Vendor = vendor;
            Model = model;
        }

        public bool Cancel { get; set; }

        public bool HasSimilarDevices { get; set; }

        public string Filename { get; }

        public string Model { get; }

        public string Vendor { get; }

        public OnvifMapping DeviceEventMap { get; }
    }
}
