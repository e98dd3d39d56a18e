using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Xunit;

namespace Ixdalin.VALVOZA.Infrastructure.Tests;

public sealed class BackupSerializationTests : IDisposable
{
    private readonly ValvozaDatabase _database = new();

    public void Dispose() => _database.Dispose();

    [Fact]
    public void PersonKeepsItsIdentityThroughTheBackupSerializer()
    {
        using var scope = _database.BeginRequest();
        var serializer = scope.Resolve<IConfigurationSerializer>();
        var person = new Person(true, "+49 711 400", "AMS0000000000001", new PersonName("Ann", "Smith"), null, null, null, PersonLanguage.DE, []);
        person.AddDomainEvent(new Domain.Events.Changes.PersonChangedDomainEvent(person, Domain.Events.Changes.EntityActions.Created));

        var json = serializer.Serialize(new[] { person }, typeof(Person[]));
        var restored = Assert.Single((Person[])serializer.Deserialize(json, typeof(Person[]))!);

        Assert.DoesNotContain("DomainEvents", json);
        Assert.Equal((person.Id, "AMS0000000000001", "Smith", PersonLanguage.DE), (restored.Id, restored.ACEPersonId, restored.Name.LastName, restored.Language));
    }
}
