/*
 * Wraps an ordered array of ProductInfo so it can serve as a hash key. The hash XORs each
 * product's Id, so products with Ids 3 and 5 give 6 in either order. Equals requires the same
 * length and the same element at each index, so equal hashes do not imply equal keys.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
   internal class TaxonomyProductKey
   {
      #region Fields

      private ProductInfo[] _products;
      #endregion Fields

      #region Constructors

      public TaxonomyProductKey(params ProductInfo[] products)
      {
         _products = products;
      }
      #endregion Constructors

      #region Public Properties

      public ProductInfo[] Products => _products;
      #endregion Public Properties

      #region Public Methods

      public override int GetHashCode()
      {
         var result = 0;
         _products.ForEach(s => result ^= s.Id);
         return result;
      }

      public override bool Equals(object obj)
      {
         // The cast means a non-key argument throws instead of returning false.
         var taxonomyKey = (TaxonomyProductKey)obj;
         if (taxonomyKey._products.Length != _products.Length)
         {
            return false;
         }
         else
         {
            for (var index = 0; index < _products.Length; index++)
            {
               if (_products[index] != taxonomyKey._products[index])
               {
                  return false;
               }
            }
         }

         return true;
      }
      #endregion Public Methods
   }
}
