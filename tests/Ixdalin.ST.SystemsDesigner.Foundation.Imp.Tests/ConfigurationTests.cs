using Autofac;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.Tests
{
    public class ConfigurationTests
    {
        public ConfigurationTests()
        {
            using (var container = FoundationContainer.Build())
            {
                container.Resolve<IUserPreferences>().ClearAll();
            }
        }

        public class WindowSettings
        {
            public int Width { get; set; }
        }

        public class Window
        {
            public Window(IConfigurationParameter<WindowSettings> settings)
            {
                Settings = settings.Value;
            }

            public WindowSettings Settings { get; }
        }

        [Fact]
        public void CommandLineWinsOverUserPreferencesWhichWinOverTheConfigurationFile()
        {
            using (var container = FoundationContainer.Build())
            {
                var config = container.Resolve<IConfiguration>();
                Assert.Equal("en", config.GetValue<string>("Language"));
                config.Set("fr", "Language");
                Assert.Equal("fr", config.GetValue<string>("Language"));
            }

            // The preferences were written to the user's file when the container closed.
            using (var container = FoundationContainer.Build())
            {
                Assert.Equal("fr", container.Resolve<IConfiguration>().GetValue<string>("Language"));
            }

            using (var container = FoundationContainer.Build("project.sdp", "-Language=de"))
            {
                var config = container.Resolve<IConfiguration>();
                Assert.Equal("de", config.GetValue<string>("Language"));
                Assert.Equal("project.sdp", config.GetValue<string>("file"));
            }
        }

        [Fact]
        public void PreferencesOlderThanTheInstallationAreCleared()
        {
            using (var container = FoundationContainer.Build())
            {
                var config = container.Resolve<IConfiguration>();
                config.Set("fr", "Language");
                config.Set("2020-01-01 00:00:00", "PreferencesUpdateDate");

                config.ValidateData();
                Assert.Equal("en", config.GetValue<string>("Language"));

                // The update date is now later than the installation, so newer preferences stay.
                config.Set("fr", "Language");
                config.ValidateData();
                Assert.Equal("fr", config.GetValue<string>("Language"));
            }
        }

        [Fact]
        public void ConstructorsReceiveTheirConfigurationValue()
        {
            using (var container = FoundationContainer.Build(b => b.RegisterType<Window>()))
            {
                Assert.Equal(0, container.Resolve<Window>().Settings.Width);

                container.Resolve<IConfiguration>().Set(new WindowSettings { Width = 640 });
                Assert.Equal(640, container.Resolve<Window>().Settings.Width);
            }
        }

        [Fact]
        public void UnreadablePreferenceIsReportedAndTheDefaultIsUsed()
        {
            using (var container = FoundationContainer.Build())
            {
                container.Resolve<IUserPreferences>().Set(nameof(WindowSettings), "[1, 2");

                Assert.Equal(0, container.Resolve<IConfiguration>().Get<WindowSettings>().Width);
                Assert.Contains(container.Resolve<IErrorProvider>().ErrorsCollection, e => e.Type.HasFlag(ErrorTypes.ConfigFile));
            }
        }
    }
}
