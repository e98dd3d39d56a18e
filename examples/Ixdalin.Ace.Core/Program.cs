// Example of the ACE core library: string encryption, the retry policy and a constant.
// Usage: dotnet run --project examples/Ixdalin.Ace.Core -- "text to encrypt"
using Ixdalin.Ace.Core.Constants;
using Ixdalin.Ace.Core.Extensions;
using Ixdalin.Ace.Core.Policies;

var text = args.Length > 0 ? args[0] : "Secret 123";
var encrypted = text.Encrypt();
Console.WriteLine($"Encrypted: {encrypted}");
Console.WriteLine($"Decrypted: {encrypted.Decrypt()}");

// Retries a call that times out twice, waiting 100 ms more before each retry.
var policy = new RetryPolicy(3, new Func<Exception, bool>[] { e => e is TimeoutException }, retry => TimeSpan.FromMilliseconds(100 * retry));
var attempts = 0;
policy.Execute(() =>
{
    if (++attempts < 3)
    {
        throw new TimeoutException($"attempt {attempts} timed out");
    }
}, e => Console.WriteLine($"Retrying after: {e.Message}"), CancellationToken.None);
Console.WriteLine($"Succeeded after {attempts} attempts");

Console.WriteLine($"Manual authorization capability key: {DeviceCapabilitiesKeys.ManualAuthorization}");
