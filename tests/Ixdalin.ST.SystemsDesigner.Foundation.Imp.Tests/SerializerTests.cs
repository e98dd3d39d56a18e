using System;
using System.IO;
using System.Text;
using Autofac;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.Tests
{
    public class SerializerTests
    {
        public class Entry
        {
            public string Name { get; set; }

            public PopupResults Result { get; set; }
        }

        [Fact]
        public void ValuesRoundTripWithEnumsByNameAndPrimitivesQuoted()
        {
            using (var container = FoundationContainer.Build())
            {
                var serializer = container.Resolve<ISerializer>();

                var json = serializer.Serialize(new Entry { Name = "Loop 1", Result = PopupResults.Save }, false);
                Assert.Equal("{\"Name\":\"Loop 1\",\"Result\":\"Save\"}", json);
                Assert.Equal(PopupResults.Save, serializer.Deserialize<Entry>(json).Result);

                Assert.Equal("\"1.5\"", serializer.Serialize(1.5m, false));
                Assert.Equal(42, serializer.Deserialize<int>("\"42\""));
                Assert.Throws<SerializerException>(() => serializer.Deserialize<Entry>("{\"Name\":"));
                Assert.Throws<SerializerException>(() => serializer.Deserialize<int>("forty-two"));
            }
        }

        [Fact]
        public void WritingAStreamThatWasReadReplacesItsContent()
        {
            using (var container = FoundationContainer.Build())
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes("{\"Name\":\"a much longer old name\",\"Result\":\"No\"}")))
            {
                var serializer = container.Resolve<IStreamSerializer>();
                var entry = serializer.Deserialize<Entry>(stream);
                entry.Name = "new";

                serializer.Serialize(stream, entry, false);

                Assert.Equal("{\"Name\":\"new\",\"Result\":\"No\"}", Encoding.UTF8.GetString(stream.ToArray()));
                stream.Position = 0;
                Assert.Equal("new", serializer.Deserialize<Entry>(stream).Name);
            }
        }

        [Fact]
        public void EmptyStreamGivesNoValueAndBrokenContentFails()
        {
            using (var container = FoundationContainer.Build())
            {
                var serializer = container.Resolve<IStreamSerializer>();
                Assert.Null(serializer.Deserialize<Entry>(new MemoryStream()));
                Assert.Throws<StreamSerializerException>(() => serializer.Deserialize<Entry>(new MemoryStream(Encoding.UTF8.GetBytes("{\"Name\":"))));
            }
        }
    }
}
