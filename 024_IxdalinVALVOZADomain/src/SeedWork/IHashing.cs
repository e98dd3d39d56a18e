namespace Ixdalin.VALVOZA.Domain.SeedWork
{
    public interface IHashing
    {
	    string Hash(string plainText);

	    /// <summary>
	    /// Checks plain text against a stored hash from Hash, rather than hashing again and
	    /// comparing strings.
	    /// </summary>
	    bool CompareWithHashedString(string hash, string plainText);

		/// <summary>
		///  This method should be used in cases where we need to have a deterministic hash. E.g: when we need to store 2 members in the same result set that have the same input, they will be
		///  referred to these methods because inputs and output are the same.
		/// </summary>
		/// <returns> DeterministicHash String </returns>
		string DeterministicHash(string input);
	}
}
