using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    /// <summary>Calls into the Systems Designer API.</summary>
    public interface IGatewayService
    {
        IEnumerable<SsdProduct> GetProducts();
        IEnumerable<SsdProduct> GetProducts(string language);
        void SaveProject(string filePath, ProjectModel projectData);
        string GetLanguage();
    }
}
