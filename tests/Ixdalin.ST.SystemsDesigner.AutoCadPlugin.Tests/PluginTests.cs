using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Tests
{
    public class PluginTests
    {
        class QuotedLanguageGateway : IGatewayService
        {
            public IEnumerable<SsdProduct> GetProducts() => new SsdProduct[0];
            public IEnumerable<SsdProduct> GetProducts(string language) => new SsdProduct[0];
            public void SaveProject(string filePath, ProjectModel projectData) { }
            public string GetLanguage() => "\"de-DE\"";
        }

        [Fact]
        public void SetupLanguage_takes_the_Systems_Designer_language_but_keeps_the_number_format()
        {
            var before = CultureInfo.CurrentCulture;
            var decimalSeparator = before.NumberFormat.NumberDecimalSeparator;
            try
            {
                new LanguageComponent(new QuotedLanguageGateway()).SetupLanguage();

                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal(decimalSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
                CultureInfo.CurrentUICulture = before;
            }
        }

        [Fact]
        public void The_plugin_does_not_start_without_an_installed_Systems_Designer()
        {
            Assert.Throws<SystemsDesignerNotFoundException>(() => new PluginApplication().Initialize());
        }
    }
}
