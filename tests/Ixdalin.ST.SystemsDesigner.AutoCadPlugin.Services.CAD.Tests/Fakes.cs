using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD.Tests
{
    class RecordingLog : ILogService
    {
        public List<string> Errors { get; } = new List<string>();
        public ILogService Error(Exception exception, string message) { Errors.Add(message); return this; }
        public ILogService Error(string message) { Errors.Add(message); return this; }
        public ILogService Info(string message) => this;
        public ILogService Warning(string message) => this;
        public ILogService LogAction(string action) => this;
        public ILogService LogAction() => this;
    }

    /// <summary>The Systems Designer API as the plug-in sees it: one product with a drawing.</summary>
    class OneProductGateway : IGatewayService
    {
        public Uri DrawingUrl { get; set; }
        public IEnumerable<SsdProduct> GetProducts() => GetProducts(GetLanguage());
        public IEnumerable<SsdProduct> GetProducts(string language) => new[]
        {
            new SsdProduct
            {
                Id = 7, Ctn = "FAP-1", SapNumber = "S7", CadResourceUrl = DrawingUrl,
                Taxonomies = new[] { new Taxonomy { ValueDisplay = "Smoke" }, new Taxonomy { ValueDisplay = "Detector" } }
            }
        };
        public void SaveProject(string filePath, ProjectModel projectData) { }
        public string GetLanguage() => "de";
    }
}
