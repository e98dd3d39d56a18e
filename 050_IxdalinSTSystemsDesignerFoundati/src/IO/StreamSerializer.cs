using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.IO
{
    /// <summary>
    /// Reads and writes values as JSON on streams; enums are written by name. The stream is left
    /// open, and every Newtonsoft or I/O failure surfaces as StreamSerializerException.
    /// </summary>
    internal class StreamSerializer : IStreamSerializer
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private readonly Newtonsoft.Json.JsonSerializer _serializer = Newtonsoft.Json.JsonSerializer.Create(new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() }
        });

        /// <summary>
        /// Writes the value as the whole content of the stream: a seekable stream is rewritten from
        /// its start and cut after the value, so a stream that was read before is replaced rather
        /// than appended to.
        /// </summary>
        public void Serialize<T>(Stream stream, T value, bool indended)
        {
            ArgumentChecker.ThrowIfNullFast(stream);
            try
            {
                if (stream.CanSeek)
                {
                    stream.Position = 0;
                }

                using (var writer = new StreamWriter(stream, Utf8, 4096, true))
                using (var jsonWriter = new JsonTextWriter(writer) { Formatting = indended ? Formatting.Indented : Formatting.None })
                {
                    _serializer.Serialize(jsonWriter, value, typeof(T));
                }

                if (stream.CanSeek)
                {
                    stream.SetLength(stream.Position);
                }

                stream.Flush();
            }
            catch (JsonException e)
            {
                throw new StreamSerializerException("Error while serializing data", e);
            }
            catch (IOException e)
            {
                throw new StreamSerializerException("Error while writing data", e);
            }
        }

        /// <summary>
        /// Reads a value from the stream's current position; an empty stream gives the default
        /// value.
        /// </summary>
        public T Deserialize<T>(Stream stream)
        {
            ArgumentChecker.ThrowIfNullFast(stream);
            try
            {
                using (var reader = new StreamReader(stream, Utf8, true, 4096, true))
                using (var jsonReader = new JsonTextReader(reader))
                {
                    return _serializer.Deserialize<T>(jsonReader);
                }
            }
            catch (JsonException e)
            {
                throw new StreamSerializerException("Error while deserializing data", e);
            }
            catch (IOException e)
            {
                throw new StreamSerializerException("Error while reading data", e);
            }
        }
    }
}
