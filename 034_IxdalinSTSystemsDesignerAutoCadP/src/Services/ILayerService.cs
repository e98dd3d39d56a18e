using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    public interface ILayerService
    {
        string SsdFireProject { get; }
        bool LayerExists(string name);
        void CreateLayer(string name);
    }
}
