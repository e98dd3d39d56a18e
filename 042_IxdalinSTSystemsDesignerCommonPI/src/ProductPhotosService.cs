/*
 * Photo lookup service that delegates all work to a ProductFileDataService set up with the
 * "PhotoUrl" product property. Initialize, the cached lookup and the async lookup take the same
 * product names and pass them through unchanged, so how photos are located and fetched depends
 * entirely on that data service and the injected photos provider.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
	internal class ProductPhotosService : IProductPhotosService
	{
		private const string PhotoPropertyName = "PhotoUrl";
        private readonly ProductFileDataService _dataService;

		public ProductPhotosService(IProductPhotosProvider photosProvider, IProductInfoProvider productInfoProvider)
		{
            _dataService = new ProductFileDataService(photosProvider, productInfoProvider, PhotoPropertyName);
		}


        public Tuple<string, byte[]> GetCachedPhotoDataByName(string productName)
        {
            return _dataService.GetCachedDataByName(productName);
        }

        public async Task<Tuple<string, byte[]>> GetPhotoDataByNameAsync(string productName)
        {
            return await _dataService.GetDataByNameAsync(productName);
        }


        public void Initialize(string[] productNames)
        {
            _dataService.Initialize(productNames);
        }
    }
}
