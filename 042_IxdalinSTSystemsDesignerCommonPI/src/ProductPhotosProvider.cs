/*
 * Keeps a local cache of product photos. Metadata (file name, ETag, last-modified, last sync time)
 * is stored in Photos.json, and image bytes go under "photos", both through IFileService. The
 * constructor loads the metadata. EnsurePhotosRelevant starts a background sync of remote paths at
 * most once per 30-day interval, downloading in chunks of five. Each download sends the stored
 * ETag as If-None-Match, counts 304 as success, retries web errors up to three times, and updates
 * the metadata entry after writing the file. The shared Photos list is guarded by a monitor lock
 * and, in download paths, also by an AsyncLock, and metadata is saved after each sync and on
 * Dispose.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.PIM.Imp.TextResources;
using System.IO;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
	internal class ProductPhotosProvider : IProductPhotosProvider, IDisposable
	{
		private const string PhotosFileName = "Photos.json";
		private const string PhotosSubDirectory = "photos";
		private const string IfNonMatchHeader = "If-None-Match";
		private const int NumberOfAttempts = 3;
		/// <summary>
		/// Measured in whole days; see EnsurePhotosRelevant.
		/// </summary>
		private const int SyncInterval = 30;
		/// <summary>
		/// Resolved relative to the directory of the executing assembly in GetFallBackImage.
		/// </summary>
		private const string PreinstalledPhotosFolder = @"..\Resources\Photos";
		private readonly IStreamSerializer _serializer;
		private readonly IFileService _fileService;
		private readonly PhotosData _productPhotosData;
		private readonly IErrorRegistry _errors;
		/// <summary>
		/// An AsyncLock is needed because the download code awaits, and a C# lock block cannot
		/// contain an await.
		/// </summary>
		private readonly AsyncLock _lockerObject = new AsyncLock();

		public ProductPhotosProvider(IStreamSerializer serializer, IFileService fileService, IErrorRegistry errors)
		{
			_serializer = serializer;
			_fileService = fileService;
			_errors = errors;

			// OpenOrCreate lets the first run open a new file instead of failing.
			using (var stream = _fileService.Create(PhotosFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
			{
				_productPhotosData = _serializer.Deserialize<PhotosData>(stream);
			}

			// A null result is replaced by an empty PhotosData, so later code can use Photos
			// without a null check.
			if (_productPhotosData == null)
			{
				_productPhotosData = new PhotosData();
			}
		}

		public void EnsurePhotosRelevant(string[] filePaths)
		{
			// A sync runs if none has run yet, or if the last one was 30 or more days ago. For
			// example, 30 days gives 30 >= 30 and syncs, while 29 days skips.
			if (!_productPhotosData.LastSyncRun.HasValue || (DateTime.Today - _productPhotosData.LastSyncRun.Value).TotalDays >= SyncInterval)
			{
				// Local paths are dropped, and duplicates are removed so that each remote file is
				// fetched only once per sync.
				var filesToEnsure = filePaths.Where(f => !ResourceServiceProvider.IsLocal(f)).Distinct().ToArray();
				// Not awaited: the async void sync runs in the background and this method returns
				// at once.
				SyncPhotosAsync(filesToEnsure);
			}
		}

		public byte[] GetCachedPhotoData(string filePath)
		{
			byte[] fileContent = new byte[0];
			string fileName = Path.GetFileName(filePath);

			PhotoData productPhoto;
			lock (_productPhotosData.Photos)
			{
				// The match is on file name only, so two URLs ending in the same file name share
				// one cache entry.
				productPhoto = _productPhotosData.Photos.Where(p => p.FileName == fileName).FirstOrDefault();
			}

			if (productPhoto != null)
			{
				// If the metadata entry exists but the cached file is empty or unreadable, control
				// moves on to the preinstalled fallback.
				fileContent = GetIsolatedPhotoData(fileName);

				if (fileContent.Length > 0)
				{
					return fileContent;
				}
			}

			string fallbackFilePath = GetFallBackImage(fileName);
			if (File.Exists(fallbackFilePath))
			{
                // Only when a fallback exists, a refresh for a remote path is started without
                // awaiting, and its result is ignored. The fallback bytes are returned straight
                // away.
                if (!ResourceServiceProvider.IsLocal(filePath))
                {
                    DownloadFileAsync(filePath);
                }

				try
				{
					using (var fileStream = new FileStream(fallbackFilePath, FileMode.Open, FileAccess.Read))
					{
						fileContent = new byte[fileStream.Length];
						fileStream.Read(fileContent, 0, (int)fileStream.Length);
						return fileContent;
                    }
				}
				catch (IOException ex)
				{
					Lazy<string> message = new Lazy<string>(() => $"Error while reading file from disk: {ex}");
					_errors.Log.Error(message);
				}
			}

            // An empty array means no usable cached file, no fallback, or a read error on the
            // fallback.
            return new byte[0];
		}

		public async Task<byte[]> GetPhotoDataAsync(string filePath)
		{
			byte[] fileContent = new byte[0];
			string fileName = Path.GetFileName(filePath);
			// Always contacts the server first. A 304 also counts as success, so the already
			// cached file is then read.
			DownloadFileResult downloadResult = await DownloadFileAsync(filePath);
			if (downloadResult == DownloadFileResult.Success)
			{
				fileContent = await GetIsolatedPhotoDataAsync(fileName);

				if (fileContent.Length > 0)
				{
					return await Task.FromResult(fileContent);
				}
			}

			return await Task.FromResult(new byte[0]);
		}

		public void Dispose()
		{
			// Metadata is saved before the lock is disposed.
			Save();
			_lockerObject.Dispose();
		}


		private byte[] GetIsolatedPhotoData(string fileName)
		{
			string filePath = Path.Combine(PhotosSubDirectory, fileName);
			try
			{
				using (IStreamHandler productPhotoStream = _fileService.CreateStreamHandler(filePath, FileMode.Open, FileAccess.Read))
				{
					byte[] fileContent = new byte[productPhotoStream.Stream.Length];
					productPhotoStream.Stream.Read(fileContent, 0, (int)productPhotoStream.Stream.Length);
					return fileContent;
				}
			}
			catch (IOException ex)
			{
				Lazy<string> message = new Lazy<string>(() => string.Format("Error while reading file from disk: {0}", ex));
				_errors.Log.Error(message);
			}

			return new byte[0];
		}

		private async Task<byte[]> GetIsolatedPhotoDataAsync(string fileName)
		{
			string filePath = Path.Combine(PhotosSubDirectory, fileName);
			try
			{
				using (IStreamHandler productPhotoStream = _fileService.CreateStreamHandler(filePath, FileMode.Open, FileAccess.Read))
				{
					byte[] fileContent = new byte[productPhotoStream.Stream.Length];
					await productPhotoStream.Stream.ReadAsync(fileContent, 0, (int)productPhotoStream.Stream.Length);
					return await Task.FromResult(fileContent);
				}
			}
			catch (IOException ex)
			{
				Lazy<string> message = new Lazy<string>(() => string.Format("Error while reading file from disk: {0}", ex));
				_errors.Log.Error(message);
			}

			return await Task.FromResult(new byte[0]);
		}

		private string GetFallBackImage(string fileName)
		{
			string path = Assembly.GetExecutingAssembly().Location;
			return Path.Combine(Path.GetDirectoryName(path), PreinstalledPhotosFolder, fileName);
		}

		private async void SyncPhotosAsync(string[] filePaths)
		{
			// Groups paths by index / 5. For example, 12 paths give indices 0–4, 5–9 and 10–11, so
			// chunks of 5, 5 and 2 run one after another.
			var chunks = filePaths.Select((s, i) => new { Path = s, Index = i }).GroupBy(x => x.Index / 5).Select(grp => grp.Select(x => x.Path).ToArray());

			bool chunkFailed = false;
			foreach (var chunk in chunks)
			{
				// ExecuteSynchronously runs the continuation as part of this await, so chunkFailed
				// is set before it is checked below.
				await Task.WhenAll(chunk.Select(async filePath => await DownloadFileAsync(filePath))).ContinueWith(
					t =>
					{
						if (t.IsFaulted)
						{
							Exception syncEx = t.Exception;
							Lazy<string> failMessage = new Lazy<string>(() => string.Format("Unable to download files: {0}", syncEx));
							_errors.Log.Error(failMessage);
							chunkFailed = true;
							return;
						}

						// A chunk fails only when none of its downloads succeeded. With 4 of 5
						// failing, the sync still goes on.
						if (t.Result.All(res => res != DownloadFileResult.Success))
						{
							chunkFailed = true;
						}

						// Any disk write failure registers an IO error whose message includes the
						// system drive root.
						if (t.Result.Any(res => res == DownloadFileResult.IOError)) {
							string rootDir = Path.GetPathRoot(Environment.SystemDirectory);
							_errors.Register(this, string.Format(TextResources.Resources.FailedToSaveImageOnDisk, rootDir), null, ErrorTypes.IO, null);
						}

                    }, TaskContinuationOptions.ExecuteSynchronously);

				if (chunkFailed)
				{
					break;
				}
			}

			// LastSyncRun moves forward only when every processed chunk had at least one success,
			// so a failed sync is retried on the next EnsurePhotosRelevant call.
			if (!chunkFailed)
			{
				_productPhotosData.LastSyncRun = DateTime.Now;
			}

			Save();
		}

		private async Task<DownloadFileResult> DownloadFileAsync(string filePath)
		{
			string fileName = Path.GetFileName(filePath);
			PhotoData productPhoto;
			using (await _lockerObject.LockAsync())
			{
				productPhoto = _productPhotosData.Photos.FirstOrDefault(p => p.FileName == fileName);
			}

			// Only WebExceptions other than 304 lead to another attempt. An IOException returns
			// IOError immediately.
			for (int i = 1; i <= NumberOfAttempts; i++)
			{
				var httpRequest = (HttpWebRequest)WebRequest.Create(filePath);
				// When a proxy is set, the current user's default credentials are sent to both the
				// target and the proxy.
				if (httpRequest.Proxy != null) {
					httpRequest.UseDefaultCredentials = true;
					httpRequest.Proxy.Credentials = CredentialCache.DefaultCredentials; 
				}

				if (productPhoto != null && productPhoto.ETag != null)
				{
					httpRequest.Headers.Add(IfNonMatchHeader, productPhoto.ETag);
				}

				string localFilePath = string.Empty;
				try
				{
					using (var response = await httpRequest.GetResponseAsync())
					{
						var httpResponse = response as HttpWebResponse;
						DateTime lastModified = httpResponse.LastModified;

						localFilePath = Path.Combine(PhotosSubDirectory, fileName);

						using (IStreamHandler streamHandler = _fileService.CreateStreamHandler(localFilePath, FileMode.Create, FileAccess.ReadWrite))
						{

							using (var resultStream = httpResponse.GetResponseStream())
							{
								await resultStream.CopyToAsync(streamHandler.Stream);
								string remoteEtag = httpResponse.GetResponseHeader("ETag");
                                // A last-modified year of 1 (DateTime.MinValue) is stored as null.
                                // The metadata is updated only after the content has been copied
                                // to disk.
                                await StoreProductPhoto(fileName, remoteEtag, lastModified.Year != 1 ? (DateTime?)lastModified : null);
                            }
                        }

						return DownloadFileResult.Success;
					}
				}
				catch (WebException webEx)
				{
					HttpWebResponse errRes = webEx.Response as HttpWebResponse;
					// A 304 answer to If-None-Match means the stored ETag still matches, so the
					// existing file is kept.
					if (errRes != null && errRes.StatusCode == HttpStatusCode.NotModified)
					{
						return DownloadFileResult.Success;
					}
					else if (i == NumberOfAttempts)
					{
						Lazy<string> message = new Lazy<string>(() => string.Format("Unable to download file: {0}, {1}", filePath, webEx.Message));
						_errors.Log.Error(message);
						return DownloadFileResult.WebRequestError;
					}
				}
				catch (IOException ex)
				{
					Lazy<string> message = new Lazy<string>(() => string.Format("Error while saving file to disk: {0}", ex));
					_errors.Log.Error(message);
					return DownloadFileResult.IOError;
				}
			}

			return DownloadFileResult.WebRequestError;
		}


        private async Task StoreProductPhoto(string fileName, string remoteEtag, DateTime? remoteLastMofified)
        {
            using (await _lockerObject.LockAsync())
            {
                // Takes the monitor lock too, because GetCachedPhotoData and Save guard Photos
                // with lock only.
                lock (_productPhotosData.Photos)
                {
                    PhotoData photo = _productPhotosData.Photos.FirstOrDefault(p => p.FileName == fileName);
                    if (photo == null)
                    {
                        _productPhotosData.Photos.Add(new PhotoData {ETag = remoteEtag, LastMofidied = remoteLastMofified, FileName = fileName});
                    }
                    else
                    {
                        photo.ETag = remoteEtag;
                        photo.LastMofidied = remoteLastMofified;
                        photo.FileName = fileName;
                    } 
                }
            }
        }

		private void Save()
		{
			// Holds the Photos lock while serializing, so no entry is added while the file is
			// being written.
			lock (_productPhotosData.Photos)
			{
				using (var stream = _fileService.Create(PhotosFileName, FileMode.Create, FileAccess.ReadWrite))
				{
					_serializer.Serialize(stream, _productPhotosData, true);
				}
			}
		}

		private enum DownloadFileResult
		{
			Success,
			WebRequestError,
			IOError
		}
	}
}
