/*
 * Converts between a backup object and its binary file form: the encrypted header, an encoded
 * delimiter, then the encrypted data. Writing serializes each section of the backup data,
 * compresses it and stores it as Base64 text inside a hand-built JSON object. That text is encoded
 * and encrypted with the password, which is hashed first for backups not marked automatic, while
 * the header is serialized and encrypted with a fixed key. Reading copies the stream when needed
 * and scans it byte by byte up to the first delimiter to recover the header. It then decrypts the
 * remainder with the hashed password and reverses each section's compression, and because the
 * header needs no password it can also be read on its own.
 */
using System.Text;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.BackupRestore.Operations;

internal sealed class BackupFileInterpreter : IBackupFileInterpreter
{
    /// <summary>
    /// Fixed key for header encryption, so the header can be decrypted without the user's password.
    /// </summary>
    private const string _headerKey = "<HEADER_ENCRYPTION_KEY>";
    private const string _delimitir = "[B!\\//@@~Dº]";

    /// <summary>
    /// The delimiter as encoded bytes, computed once in the constructor; both writing and header
    /// scanning work on these bytes, not on the string.
    /// </summary>
    private readonly byte[] _headerDelimitir;

    private readonly ILogger<BackupFileInterpreter> _logger;
    private readonly IEncoder _encoder;
    private readonly IConfigurationSerializer _serializer;
    private readonly IEncryption _encryption;
    private readonly IHashing _hashing;
    private readonly IDataCompressor _dataCompressor;

    public BackupFileInterpreter(
        ILogger<BackupFileInterpreter> logger,
        IEncoder encoder,
        IConfigurationSerializer serializer,
        IEncryption encryption,
        IHashing hashing,
        IDataCompressor dataCompressor)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _encoder = encoder ?? throw new ArgumentNullException(nameof(encoder));
        _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
        _encryption = encryption ?? throw new ArgumentNullException(nameof(encryption));
        _hashing = hashing ?? throw new ArgumentNullException(nameof(hashing));
        _dataCompressor = dataCompressor ?? throw new ArgumentNullException(nameof(dataCompressor));

        // Must come after the assignment of _encoder, which it uses.
        _headerDelimitir = _encoder.Encode(_delimitir);
    }

    public BackupFile Interpret(Stream file, string password)
    {
        ArgumentNullException.ThrowIfNull(file);
        ArgumentException.ThrowIfNullOrWhiteSpace(password);

        using Stream safeStream = GetSafeStream(file);
        _logger.LogDebug("Reading header from file...");
        // Reading the header consumes bytes up to and including the delimiter, which leaves the
        // stream at the start of the encrypted data that ReadData reads next.
        var header = ReadHeader(safeStream);
        // The password is hashed before it becomes the data key; the writer applies the same hash
        // to backups not marked automatic.
        var hashedPassword = _hashing.DeterministicHash(password);

        _logger.LogDebug("Reading actual data from file...");

        var backupData = ReadData(safeStream, hashedPassword);
        return new BackupFile(header, backupData);
    }

    public byte[] Interpret(BackupFile backupFile, string password)
    {
        ArgumentNullException.ThrowIfNull(backupFile);
        ArgumentException.ThrowIfNullOrWhiteSpace(password);

        _logger.LogDebug("Serializing data for backup and compress...");
        // Produces JSON text whose property values are Base64 strings of compressed, serialized
        // sections.
        string serializedData = SerializeAndCompressBackupData(backupFile.BackupData);

        byte[] serializedHeader = _encoder.Encode(_serializer.Serialize(backupFile.BackupHeader, typeof(BackupHeader)));

        _logger.LogDebug("Encrypting header for backup...");
        var encryptedHeader = _encryption.EncryptWithAuthentication(_headerKey, serializedHeader);

        _logger.LogDebug("Encrypting data for backup...");
        // Automatic backups are encrypted with the password exactly as passed in, and all others
        // with its deterministic hash.
        if (!backupFile.BackupHeader.IsAutomaticBackup)
        {
            password = _hashing.DeterministicHash(password);
        }

        var encryptedData = _encryption.EncryptWithAuthentication(password, _encoder.Encode(serializedData));

        // The output is the header, then the delimiter, then the data; for example a 100-byte
        // encrypted header, an n-byte delimiter and 500 bytes of data give 600 + n bytes, with the
        // data starting at offset 100 + n.
        byte[] finalBinaryBackupFile = new byte[encryptedHeader.Length + encryptedData.Length + _headerDelimitir.Length];
        Buffer.BlockCopy(encryptedHeader, 0, finalBinaryBackupFile, 0, encryptedHeader.Length);
        Buffer.BlockCopy(_headerDelimitir, 0, finalBinaryBackupFile, encryptedHeader.Length, _headerDelimitir.Length);
        Buffer.BlockCopy(encryptedData, 0, finalBinaryBackupFile, encryptedHeader.Length + _headerDelimitir.Length, encryptedData.Length);

        return finalBinaryBackupFile;
    }

    public BackupHeader InterpretHeader(Stream file)
    {
        ArgumentNullException.ThrowIfNull(file);

        using Stream safeStream = GetSafeStream(file);
        // Reads and decrypts only the header, stopping after the delimiter, so no password is
        // needed and the data section is never read.
        return ReadHeader(safeStream);
    }

    /// <summary>
    /// A MemoryStream, open or closed, is copied whole into a new one: the restore handler that made
    /// it disposes it on return, which may be while this reads it. Another readable stream is
    /// returned as is, and any other unreadable stream throws.
    /// </summary>
    private static Stream GetSafeStream(Stream backupData)
    {

        if (backupData.CanRead && backupData is not MemoryStream) return backupData;

        if (backupData is MemoryStream ms)
        {
            return new MemoryStream(ms.ToArray());
        }

        throw new InvalidOperationException("Input stream is closed and cannot be reopened.");
    }

    private BackupHeader ReadHeader(Stream fileData)
    {
        using var blockData = new MemoryStream();
        int currentByte;
        int matchCount = 0;
        _logger.LogDebug("Reading header...");

        // Bytes are gathered until the whole delimiter matches; if the stream ends first, every
        // byte read becomes input to header decryption.
        while ((currentByte = fileData.ReadByte()) != -1)
        {
            byte byteData = (byte)currentByte;
            // On a mismatch the current byte is checked again as the delimiter's first byte, so an
            // encrypted header that ends in '[' does not hide the delimiter after it ('[' occurs
            // nowhere else in the delimiter, so no longer restart is needed).
            if (byteData == _headerDelimitir[matchCount])
            {
                matchCount++;
                if (matchCount == _headerDelimitir.Length)
                {
                    // The break skips writing the last delimiter byte, so only matchCount - 1
                    // delimiter bytes sit at the end of the buffer; for an n-byte delimiter, n - 1
                    // trailing bytes are removed.
                    blockData.SetLength(blockData.Length - (matchCount - 1));
                    break;
                }
            }
            else
            {
                matchCount = byteData == _headerDelimitir[0] ? 1 : 0;
            }
            // Bytes of a partial match are written too, because they may turn out to be header
            // bytes; the trim above removes them only once the match completes.
            blockData.WriteByte(byteData);
        }

        _logger.LogDebug("Decrypting header...");
        var serializedHeader = _encryption.DecryptWithAuthentication(_headerKey, blockData.ToArray());
        return (BackupHeader)_serializer.Deserialize(serializedHeader, typeof(BackupHeader));
    }

    private BackupData ReadData(Stream fileData, string password)
    {
        using var blockData = new MemoryStream();
        int currentByte;
        // Reads everything left after the delimiter, and the whole remainder is decrypted as a
        // single block.
        while ((currentByte = fileData.ReadByte()) != -1)
        {
            byte byteData = (byte)currentByte;
            blockData.WriteByte(byteData);
        }

        _logger.LogDebug("Decrypting backup data...");
        byte[] decryptedData = _encryption.DecryptWithAuthentication(password, blockData.ToArray());
        _logger.LogDebug("Deserializing and decompressing backup data...");
        return DeserializeAndDecompressBackupData(decryptedData);
    }

    private string SerializeAndCompressBackupData(BackupData backupData)
    {
        var serializedDataBuilder = new StringBuilder();
        // Each fragment ends in a comma, and the last comma is removed before the closing brace.
        // Property names come from BackupCompressedData through nameof, so they match the type the
        // reader deserializes into.
        serializedDataBuilder.Append('{');

        // A null section yields an empty string, so its property is left out of the JSON entirely.
        serializedDataBuilder.Append(SerializeAndCompressData(backupData.Version, nameof(BackupCompressedData.Version)));
        // Device assignments become a JSON array with one Base64 string per inner group, which
        // keeps the grouping.
        serializedDataBuilder.Append(SerializeAndCompressArray(backupData.DeviceAssignments, nameof(BackupCompressedData.DeviceAssignments)));
        serializedDataBuilder.Append(SerializeAndCompressData(backupData.Devices, nameof(BackupCompressedData.Devices)));
        serializedDataBuilder.Append(SerializeAndCompressData(backupData.DeviceGroups, nameof(BackupCompressedData.DeviceGroups)));
        serializedDataBuilder.Append(SerializeAndCompressData(backupData.Persons, nameof(BackupCompressedData.Persons)));
        serializedDataBuilder.Append(SerializeAndCompressData(backupData.AccessProfiles, nameof(BackupCompressedData.AccessProfiles)));
        serializedDataBuilder.Append(SerializeAndCompressData(backupData.SmartKeyProfiles, nameof(BackupCompressedData.SmartKeyProfiles)));
        serializedDataBuilder.Append(SerializeAndCompressData(backupData.PersonToSync, nameof(BackupCompressedData.PersonToSync)));
        serializedDataBuilder.Append(SerializeAndCompressData(backupData.Configurations, nameof(BackupCompressedData.Configurations)));

        if (serializedDataBuilder.Length > 1)
        {
            // Removes the trailing comma of the last fragment; the length check keeps the opening
            // brace when nothing else was appended.
            serializedDataBuilder.Remove(serializedDataBuilder.Length - 1, 1);
        }
        serializedDataBuilder.Append('}');

        return serializedDataBuilder.ToString();
    }

    private BackupData DeserializeAndDecompressBackupData(byte[] data)
    {
        var compressedData = (BackupCompressedData)_serializer.Deserialize(data, typeof(BackupCompressedData));

        // Each array entry decodes to one group, rebuilding the nested shape that
        // SerializeAndCompressArray wrote.
        List<IEnumerable<DeviceAssignment>> deviceAssignments = new();

        foreach (string deviceAssignment in compressedData.DeviceAssignments)
        {
            deviceAssignments.Add(DeserializeAndDecompressData<IEnumerable<DeviceAssignment>>(deviceAssignment));
        }

        var devices = DeserializeAndDecompressData<IEnumerable<Device>>(compressedData.Devices);
        var deviceGroups = DeserializeAndDecompressData<IEnumerable<DeviceGroup>>(compressedData.DeviceGroups);
        var persons = DeserializeAndDecompressData<IEnumerable<Person>>(compressedData.Persons);
        var profileAccess = DeserializeAndDecompressData<IEnumerable<AccessProfile>>(compressedData.AccessProfiles);
        var smartKeyProfiles = DeserializeAndDecompressData<IEnumerable<SmartKeyProfile>>(compressedData.SmartKeyProfiles);
        var personToSync = DeserializeAndDecompressData<IEnumerable<PersonToSync>>(compressedData.PersonToSync);
        var configurations = DeserializeAndDecompressData<IEnumerable<Configuration>>(compressedData.Configurations);
        // Version is the only section checked for null here; a missing version stays null instead
        // of being decoded.
        string version = compressedData.Version != null ? DeserializeAndDecompressData<string>(compressedData.Version) : null;


        return new BackupData(
            devices,
            deviceGroups,
            deviceAssignments,
            persons,
            profileAccess,
            smartKeyProfiles,
            personToSync,
            configurations,
            version);
    }

    private StringBuilder SerializeAndCompressArray<T>(
        IEnumerable<IEnumerable<T>> data,
        string propertyName)
    {
        var stringBuilder = new StringBuilder();

        // Unlike SerializeAndCompressData, this fragment has no space after the colon, and its
        // items are written without property names.
        stringBuilder.Append($"\"{propertyName}\":[");

        foreach (var item in data)
        {
            stringBuilder.Append(SerializeAndCompressData(item));
        }

        if (data.Any())
        {
            // Drops the comma left by the last item; with no items the array is written as an
            // empty "[]".
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
        }

        stringBuilder.Append("],");
        return stringBuilder;
    }

    private string SerializeAndCompressData<T>(T data, string propertyName = null)
    {
        // A value is serialized, compressed, Base64-encoded and quoted, then followed by a comma,
        // and a given property name is placed before it as "Name": . A null value gives an empty
        // string.
        return data switch
        {
            null => string.Empty,
            _ => $"{(propertyName != null ? $"\"{propertyName}\": " : "")}\"{Convert.ToBase64String(_dataCompressor.Compress(_serializer.Serialize(data, typeof(T))))}\","
        };
    }

    /// <summary>
    /// Inverse of the value part of SerializeAndCompressData: Base64-decode, decompress, then
    /// deserialize as T.
    /// </summary>
    private T DeserializeAndDecompressData<T>(string data)
        => (T)_serializer.Deserialize(_dataCompressor.Decompress(Convert.FromBase64String(data)), typeof(T));
}
