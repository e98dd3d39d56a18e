using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    public interface IAttributeService
    {
        void CheckAttributesUpdated(DeviceModel device, AttributesEventArgs e, out string panel, out string loop);
    }
}
