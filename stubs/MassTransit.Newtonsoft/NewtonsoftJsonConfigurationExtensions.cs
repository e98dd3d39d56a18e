// Stand-in for MassTransit.Newtonsoft (not served): the one call the message broker makes,
// handing on to MassTransit's own JSON envelope serializer (same "application/vnd.masstransit+json" envelope).
namespace MassTransit
{
    public static class NewtonsoftJsonConfigurationExtensions
    {
        /// <summary>
        /// Makes the bus send and read messages in MassTransit's JSON envelope.
        /// </summary>
        public static void UseNewtonsoftJsonSerializer(this IBusFactoryConfigurator configurator)
        {
            configurator.UseJsonSerializer();
            configurator.UseJsonDeserializer(true);
        }
    }
}
