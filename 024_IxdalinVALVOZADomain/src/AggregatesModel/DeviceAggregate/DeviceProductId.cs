/*
 * Wraps a device product ID string as a value object that can only be built from text containing
 * five digits, a dot and eleven digits.
 */
using System.Text.RegularExpressions;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;

public sealed class DeviceProductId : ValueObject
{
    /// <summary>
    /// The pattern is unanchored, so IsMatch accepts any string that contains such a run anywhere.
    /// Matching that exceeds two seconds throws RegexMatchTimeoutException.
    /// </summary>
    private static readonly Regex _productIdRegex = new(@"[0-9]{5}[.][0-9]{11}", RegexOptions.Compiled, TimeSpan.FromSeconds(2));

    #region Constructors

    /// <summary>
    /// Needed by EF
    /// </summary>
    private DeviceProductId() { }

    public DeviceProductId(string productId)
    {
        if (string.IsNullOrEmpty(productId))
            throw new DeviceBadProductIdException($"{nameof(productId)} cannot be null or empty.");
        // ValidateProductId returns its input unchanged or throws.
        ProductId = ValidateProductId(productId);
    }

    #endregion

    public string ProductId { get; private set; }

    /// <summary>
    /// ProductId is the single value handed to the ValueObject base.
    /// </summary>
    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return ProductId;
    }

    private static string ValidateProductId(string productId)
    {
        if (productId is null || !_productIdRegex.IsMatch(productId))
        {
            throw new DeviceBadProductIdException("Product ID does not match the mask.");
        }
        return productId;
    }
}
