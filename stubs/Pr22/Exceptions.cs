// Stand-in for the Pr22.Exceptions of the Pr22 passport-reader SDK (see DocumentReaderDevice.cs): General is the
// base of every error the reader reports; the project maps each class name to a localisation key.
namespace Pr22.Exceptions;

public class General : Exception
{
    public General(string message) : base(message)
    {
    }
}

public class AssertionOccurred : General
{
    public AssertionOccurred(string message) : base(message)
    {
    }
}

public class AuthenticityFailed : General
{
    public AuthenticityFailed(string message) : base(message)
    {
    }
}

public class CertificateExpired : General
{
    public CertificateExpired(string message) : base(message)
    {
    }
}

public class CertificateRevoked : General
{
    public CertificateRevoked(string message) : base(message)
    {
    }
}

public class CommunicationError : General
{
    public CommunicationError(string message) : base(message)
    {
    }
}

public class DataOutOfRange : General
{
    public DataOutOfRange(string message) : base(message)
    {
    }
}

public class DeviceIsDisconnected : General
{
    public DeviceIsDisconnected(string message) : base(message)
    {
    }
}

public class EntryNotFound : General
{
    public EntryNotFound(string message) : base(message)
    {
    }
}

public class FileCreation : General
{
    public FileCreation(string message) : base(message)
    {
    }
}

public class FileException : General
{
    public FileException(string message) : base(message)
    {
    }
}

public class FileExists : General
{
    public FileExists(string message) : base(message)
    {
    }
}

public class FileOpen : General
{
    public FileOpen(string message) : base(message)
    {
    }
}

public class FileRead : General
{
    public FileRead(string message) : base(message)
    {
    }
}

public class FileWrite : General
{
    public FileWrite(string message) : base(message)
    {
    }
}

public class FunctionTimedOut : General
{
    public FunctionTimedOut(string message) : base(message)
    {
    }
}

public class HardwareKey : General
{
    public HardwareKey(string message) : base(message)
    {
    }
}

public class ImageProcessingFailed : General
{
    public ImageProcessingFailed(string message) : base(message)
    {
    }
}

public class ImageScanFailed : General
{
    public ImageScanFailed(string message) : base(message)
    {
    }
}

public class InsufficientHardware : General
{
    public InsufficientHardware(string message) : base(message)
    {
    }
}

public class InvalidFileContent : General
{
    public InvalidFileContent(string message) : base(message)
    {
    }
}

public class InvalidFunction : General
{
    public InvalidFunction(string message) : base(message)
    {
    }
}

public class InvalidImage : General
{
    public InvalidImage(string message) : base(message)
    {
    }
}

public class InvalidParameter : General
{
    public InvalidParameter(string message) : base(message)
    {
    }
}

public class InvalidVersion : General
{
    public InvalidVersion(string message) : base(message)
    {
    }
}

public class MemoryAllocation : General
{
    public MemoryAllocation(string message) : base(message)
    {
    }
}

public class NoDataAvailable : General
{
    public NoDataAvailable(string message) : base(message)
    {
    }
}

public class NoSuchDevice : General
{
    public NoSuchDevice(string message) : base(message)
    {
    }
}

public class PermissionDenied : General
{
    public PermissionDenied(string message) : base(message)
    {
    }
}

public class ProgramFault : General
{
    public ProgramFault(string message) : base(message)
    {
    }
}

public class ResourceBusy : General
{
    public ResourceBusy(string message) : base(message)
    {
    }
}

public class ValidationCheckingFailed : General
{
    public ValidationCheckingFailed(string message) : base(message)
    {
    }
}
