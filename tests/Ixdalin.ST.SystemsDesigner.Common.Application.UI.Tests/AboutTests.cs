using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI.Tests
{
    public class AboutTests
    {
        [Fact]
        public async Task AboutPageListsVersionAndTheLegalTextsOfTheUiLanguage()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo("sl-SI");
            try
            {
                // registered as 036 Module registers the about page and its legal-text mappings
                var builder = new ContainerBuilder();
                builder.RegisterModule(new Foundation.Imp.Module());
                builder.RegisterInstance(new Registered()).As<IRegistrationService>();
                builder.RegisterType<FileResourceMappingFactory>().As<IFileResourceMappingFactory>().SingleInstance();
                builder.RegisterType<LicenseResourceMapping>().As<IFileResourceMapping>();
                builder.RegisterType<DataProtectionNoticeResourceMapping>().As<IFileResourceMapping>();
                builder.RegisterType<AboutViewModel>().As<ISideContentItem>().SingleInstance();
                using (var container = builder.Build())
                {
                    var about = (AboutViewModel)container.Resolve<ISideContentItem>();
                    var clock = Stopwatch.StartNew();
                    while (about.AboutItems.Count < 5 && clock.ElapsedMilliseconds < 30000)
                    {
                        await Task.Delay(20);
                    }

                    var items = about.AboutItems.ToList();
                    Assert.Equal(typeof(AboutViewModel).Assembly.GetName().Version.ToString(), items[0].Text);
                    Assert.EndsWith(@"EULA_SL.rtf", items[1].ResourceName);
                    Assert.EndsWith(@"DataProtectionNotice_SL.rtf", items[2].ResourceName);
                    Assert.False(string.IsNullOrEmpty(items[3].Text));
                    Assert.StartsWith("©", items[4].Text);
                }
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        /// <summary>Test double of 045 RegistrationService (an installation registered in Slovenia).</summary>
        private sealed class Registered : IRegistrationService
        {
            public object ViewModel => null;

            public string RegistrationCountry => "SI";

            public event EventHandler RegistrationCompleted = delegate { };

            public Task<bool> CheckRegistrationStatus() => Task.FromResult(true);
        }
    }
}
