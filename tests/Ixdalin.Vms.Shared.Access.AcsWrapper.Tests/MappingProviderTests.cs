using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.States;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.DefaultMapper;
using Xunit;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Tests
{
    public class MappingProviderTests
    {
        private static readonly DefaultAcsMappingProvider Provider = new DefaultAcsMappingProvider();
        private static readonly DateTimeOffset Created = new DateTimeOffset(2026, 3, 4, 5, 6, 7, TimeSpan.FromHours(1));

        private static IAcsEvent Map(params string[] categories) =>
            Provider.CreateAcsEvent(new AcsEvent(Created, Created, deviceId: "rdr1", credentialId: "cr1", displayText: "text"),
                new EventType(categories: categories.ToList()));

        [Theory]
        [InlineData(typeof(AcsAccessDeniedScreeningRequiredEvent), "EventCategories.AccessDenied", "EventCategories.AccessDenied.ScreeningRequired")]
        [InlineData(typeof(AcsAccessGrantedDidNotEnterEvent), "EventCategories.AccessGranted", "EventCategories.AccessGranted.DidNotEnter")]
        [InlineData(typeof(AcsAccessDuressEvent), "EventCategories.AccessGranted", "EventCategories.Threat")]
        [InlineData(typeof(AcsDoorOpenUnauthorizedEvent), "EventCategories.Alarm.DoorOpenUnauthorized")]
        [InlineData(typeof(AcsDoorOpenTooLongEvent), "EventCategories.Alarm.OpenTooLong")]
        [InlineData(typeof(AcsAccessRequestedEvent), "EventCategories.AccessRequest")]
        public void SpecificCategoriesWinOverGeneralOnes(Type expected, params string[] categories)
        {
            var mapped = Map(categories);

            Assert.IsType(expected, mapped);
            Assert.Equal(Created.UtcDateTime, mapped.TimeUtc);
        }

        [Fact]
        public void AccessDeniedCarriesTheReasonOfItsCategoryAndTheDisplayText()
        {
            var denied = Assert.IsType<AcsAccessDeniedEvent>(Map("EventCategories.AccessDenied", "EventCategories.AccessDenied.Blacklisted"));

            Assert.Equal(AcsAccessDeniedReason.CardBlacklisted, denied.DeniedReason);
            Assert.Equal(new[] { "cr1", "", "", "text" }, new[] { denied.CredentialId, denied.FirstName, denied.LastName, denied.Reason });
            Assert.Equal(AcsAccessDeniedReason.UnknownReason, Assert.IsType<AcsAccessDeniedEvent>(Map("EventCategories.AccessDenied")).DeniedReason);
            Assert.Null(Map("EventCategories.Other"));
        }

        [Fact]
        public void AccessRequestWithoutExpirationExpiresInAMinute()
        {
            var withExpiration = new AcsEvent(Created, Created, expirationTime: Created.AddSeconds(30));
            var without = new AcsEvent(Created, Created);

            Assert.Equal(Created.AddSeconds(30).UtcDateTime, Provider.GetAccessRequestExpirationTimeUtc(withExpiration));
            Assert.InRange(Provider.GetAccessRequestExpirationTimeUtc(without) - DateTime.UtcNow, TimeSpan.FromSeconds(55), TimeSpan.FromSeconds(61));
        }

        [Fact]
        public void AStateGivesTheDoorEventsOfItsValue()
        {
            var stateType = new StateType(stateValueTypes: new List<StateValueType>
            {
                new StateValueType("open", categories: new List<string> { "StateValueTypeCategories.DoorStateOpen" }),
                new StateValueType("manual", categories: new List<string> { "StateValueTypeCategories.DoorModeManual", "StateValueTypeCategories.DoorModeBlocked" }),
            });

            var open = Assert.IsType<AcsDoorContactStateChangedEvent>(Provider.CreateAcsEvents(new State("door1", "t", "open", Created), stateType).Single());
            var manual = Provider.CreateAcsEvents(new State("door1", "t", "manual", Created), stateType).ToList();

            Assert.Equal(AcsDoorContactState.Open, open.State);
            Assert.Equal(Created.UtcDateTime, open.TimeUtc);
            Assert.Equal(AcsDoorState.Locked, manual.OfType<AcsDoorStateChangedEvent>().Single().State);
            Assert.Equal(AcsDoorOperationMode.Manual, manual.OfType<AcsDoorOperationModeChangedEvent>().Single().Mode);
            Assert.Empty(Provider.CreateAcsEvents(new State("door1", "t", "unknown", Created), stateType));
        }
    }
}
