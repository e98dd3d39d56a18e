using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Newtonsoft.Json;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Tests
{
    public class RegistrationTests
    {
        private class Host : IRegistrationServiceHost, IApplicationDataProvider
        {
            public string BaseUrl;
            public string Marker;
            public string OfflineCode;
            public ApplicationSettings Settings;
            public string ReadBaseUrl() => BaseUrl;
            public string ReadRegistrationMarker() => Marker;
            public void StoreRegistrationMarker(string marker) => Marker = marker;
            public string ReadOfflineRegistrationCode() => OfflineCode;
            public void StoreOfflineRegistrationCode(string code) => OfflineCode = code;
            public string ApplicationID => "SSD";
            public string ApplicationVersion => "1.0";
            public ApplicationSettings ReadApplicationSettings() => Settings;
            public void StoreApplicationSettings(ApplicationSettings settings) => Settings = settings;
        }

        private class PlainCrypto : ICryptographyProvider
        {
            public string Encrypt(string data, string password) => password + "|" + data;
            public string Decrypt(string data, string password) =>
                data.StartsWith(password + "|") ? data.Substring(password.Length + 1) : throw new InvalidOperationException("wrong key");
        }

        private class FixedSignature : ISystemInformationProvider
        {
            public string ComputerSignature => "PC1";
        }

        /// <summary>Answers the flow's questions from a script; records what it was shown.</summary>
        private class ScriptedUser : IRegistrationFlowUserInteraction
        {
            public Queue<UserAction> Actions = new Queue<UserAction>();
            public string Country = "PT";
            public List<string> Shown = new List<string>();
            public object ViewModel => this;
            public void ShowProgress(string message) => Shown.Add("progress");
            public Task<string> SelectCountry() { Shown.Add("country"); return Task.FromResult(Country); }
            public Task<RegistrationRequestData> RequestRegistrationData(string country)
            {
                Shown.Add("form");
                return Task.FromResult(new RegistrationRequestData { Country = country, Email = "a@b.example", AgreePrivacyStatement = true });
            }
            public Task<string> RequestActivationCode() { Shown.Add("offline"); return Task.FromResult<string>(null); }
            public Task<UserAction> ShowMessage(MessageType type, string message, params UserAction[] buttons)
            {
                Shown.Add("message");
                return Task.FromResult(Actions.Count > 0 ? Actions.Dequeue() : UserAction.Close);
            }
        }

        private class AnsweringRegistrator : IRegistrator
        {
            public Response Status = new Response { Status = ResponseStatus.NotFound };
            public Response Registration = new Response { Status = ResponseStatus.Error };
            public Task<Response> CheckStatus(string computerSignature, string applicationID) => Task.FromResult(Status);
            public Task<Response> Register(RegistrationRequestData data, string computerSignature, string applicationID) => Task.FromResult(Registration);
        }

        private static string RegisteredMarker() =>
            JsonConvert.SerializeObject(new RegistrationMarker { Status = RegistrationStatus.Registered, ConnectionDate = DateTime.Now });

        [Fact]
        public async Task Refusing_server_and_user_closing_fails_the_check()
        {
            var server = new RegistrationServer.RegistrationServer();
            try
            {
                var host = new Host { BaseUrl = server.Url };
                var user = new ScriptedUser();
                user.Actions.Enqueue(UserAction.Retry);
                user.Actions.Enqueue(UserAction.Close);
                var service = new RegistrationService(host, host, new Registrator(host), new PlainCrypto(), new FixedSignature(), user);

                Assert.False(await service.CheckRegistrationStatus());
                Assert.Null(host.Marker);
                Assert.Equal(new[] { "progress", "message", "progress", "message" }, user.Shown);
            }
            finally
            {
                server.Dispose();
            }
        }

        [Fact]
        public async Task No_server_url_is_an_error_not_a_pass()
        {
            var host = new Host();
            var response = await new Registrator(host).CheckStatus("PC1", "SSD");
            Assert.Equal(ResponseStatus.Error, response.Status);
        }

        [Fact]
        public async Task Stored_marker_of_this_computer_passes_without_server()
        {
            var host = new Host { Marker = "PC1|" + RegisteredMarker() };
            var registrator = new AnsweringRegistrator { Status = new Response { Status = ResponseStatus.Error } };
            var user = new ScriptedUser();
            var service = new RegistrationService(host, host, registrator, new PlainCrypto(), new FixedSignature(), user);
            Assert.True(await service.CheckRegistrationStatus());
            Assert.Empty(user.Shown);
        }

        [Fact]
        public async Task Marker_of_another_computer_does_not_pass()
        {
            var host = new Host { Marker = "PC2|" + RegisteredMarker() };
            var user = new ScriptedUser();
            var service = new RegistrationService(host, host, new AnsweringRegistrator { Status = new Response { Status = ResponseStatus.Error } },
                new PlainCrypto(), new FixedSignature(), user);
            Assert.False(await service.CheckRegistrationStatus());
        }

        [Fact]
        public async Task Unknown_installation_registers_with_country_and_stores_marker()
        {
            var host = new Host();
            var registrator = new AnsweringRegistrator
            {
                Registration = new Response { Status = ResponseStatus.Ok, RegistrationObject = RegisteredMarker() }
            };
            var user = new ScriptedUser();
            var service = new RegistrationService(host, host, registrator, new PlainCrypto(), new FixedSignature(), user);
            var completed = 0;
            service.RegistrationCompleted += (s, e) => completed++;

            Assert.True(await service.CheckRegistrationStatus());
            Assert.Equal("PT", host.Settings.CountryId);
            Assert.Equal("PT", service.RegistrationCountry);
            Assert.StartsWith("PC1|", host.Marker);
            Assert.Equal(1, completed);
            Assert.Equal(new[] { "progress", "country", "form", "progress" }, user.Shown);
        }

        [Fact]
        public void Validators_and_country_list()
        {
            var countries = PossibleValuesDataProvider.GetCountriesList();
            Assert.Contains(countries, c => c.Id == "PT" && c.DisplayName == "Portugal");
            var item = new SelectDataItem("Country", null, countries, "hint", new EmptyDataValidator("Country must be chosen"), null);
            Assert.False(item.IsValid);
            item.Value = countries[0];
            Assert.True(item.IsValid);
        }
    }
}
