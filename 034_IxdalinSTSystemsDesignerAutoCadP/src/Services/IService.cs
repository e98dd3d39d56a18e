using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    /// <summary>Marks a plug-in service.</summary>
    public interface IService
    {
    }
}
