/*
 * Keeps named streams as parts of an in-memory System.IO.Packaging package, which is persisted as
 * a single encrypted file, Package.dat, in PackageFolder. The first indexer access loads the
 * package by decrypting that file, or creates it empty if the file is absent. Save closes the
 * package to flush it into the memory stream, encrypts the whole stream to disk and reopens the
 * package. Reset starts an empty package that reaches disk only on Save.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Security.Cryptography;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class DataStorage : IDataStorage, IDisposable
    {
        private Stream _PackageStream;
        private Package _Package;

        private readonly byte[] _Key = new byte[] { 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00,
            0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00,
            0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00 };
        private readonly byte[] _IV = new byte[] { 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00,
            0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00, 0X00 };
        private string _PackageName = "Package.dat";
        /// <summary>
        /// Rijndael.Create uses a 128-bit block, which matches the 16-byte IV. Reading a file back
        /// needs the same key, IV and PKCS7 padding that were used to write it.
        /// </summary>
        private Rijndael _Cryptographer = Rijndael.Create();

        public DataStorage()
        {
            _Cryptographer.Key = _Key;
            _Cryptographer.IV = _IV;
            _Cryptographer.Padding = PaddingMode.PKCS7;
        }

       
        /// <summary>
        /// PackageFolder must be set before the first indexer access or Save, because Path.Combine
        /// throws on null.
        /// </summary>
        private string _PackagePath
        {
            get
            {
                return Path.Combine( PackageFolder, _PackageName );
            }
        }

        public string PackageFolder { get; set; }

        /// <summary>
        /// filename must be a relative URI usable as a part name; "notes.txt" becomes part
        /// "/notes.txt". A missing part is created as text/plain with normal compression, so an
        /// unknown name yields an empty writable stream rather than an error.
        /// </summary>
        public Stream this[ string filename ]
        {
            get
            {
                if( _Package == null )
                {
                    DecryptPackage();
                    _Package.GetParts();
                }
                if( !_Package.PartExists( PackUriHelper.CreatePartUri( new Uri( filename, UriKind.Relative ) ) ) )
                {
                    return _Package.CreatePart( PackUriHelper.CreatePartUri( new Uri( filename, UriKind.Relative ) ), "text/plain", CompressionOption.Normal ).GetStream();
                }
                return _Package.GetPart( PackUriHelper.CreatePartUri( new Uri( filename, UriKind.Relative ) ) ).GetStream();
            }
        }

        public void Dispose()
        {
            _Package?.Close();
            _PackageStream?.Close();
        }

        /// <summary>
        /// Needs a package already loaded by the indexer or Reset, because EncryptPackage closes
        /// _Package.
        /// </summary>
        public void Save()
        {
            EncryptPackage();
        }

        public void Reset()
        {
            // Nothing is written here; any existing file stays as it is until Save overwrites it.
            _PackageStream = new MemoryStream();
            _Package = Package.Open( _PackageStream, FileMode.Create );
        }

        private void DecryptPackage()
        {
            // The memory stream stays open after this method because the package reads from it.
            var decryptor = _Cryptographer.CreateDecryptor( _Cryptographer.Key, _Cryptographer.IV );
            _PackageStream = new MemoryStream();
            if( File.Exists( _PackagePath ) )
            {
                FileStream fileStream = null;
                try
                {
                    fileStream = File.OpenRead( _PackagePath );
                    using( var cryptoStream = new CryptoStream( fileStream, decryptor, CryptoStreamMode.Read ) )
                    {
                        // Once the CryptoStream owns the file stream, the local is cleared so
                        // finally does not dispose it a second time. If the CryptoStream
                        // constructor throws, finally still closes the file.
                        fileStream = null;
                        cryptoStream.CopyTo( _PackageStream );
                        // The whole plaintext is copied into memory first because Package needs a
                        // seekable stream and CryptoStream is not seekable.
                        _Package = Package.Open( _PackageStream, FileMode.Open );
                    }
                }
                finally
                {
                    fileStream?.Dispose();
                }
            }
            else
            {
                _Package = Package.Open( _PackageStream, FileMode.Create );
            }
        }

        private void EncryptPackage()
        {
            var encryptor = _Cryptographer.CreateEncryptor( _Cryptographer.Key, _Cryptographer.IV );
            FileStream fileStream = null;
            try
            {
                // File.Create overwrites any existing package file.
                fileStream = File.Create( _PackagePath );
                using( var cryptoStream = new CryptoStream( fileStream, encryptor, CryptoStreamMode.Write ) )
                {
                    fileStream = null;
                    // Closing the package writes its pending parts and zip directory into the
                    // memory stream; otherwise the encrypted copy would be incomplete.
                    _Package.Close();
                    _PackageStream.Flush();
                    // Rewinding makes the copy start at the first byte. Disposing the CryptoStream
                    // at the end of the using block writes the final padded block.
                    _PackageStream.Position = 0;
                    CopyStream( _PackageStream, cryptoStream );
                    _PackageStream.Position = 0;
                    // The package is reopened over the same stream so later indexer calls keep
                    // working. A closed package is not null, so the indexer would not reload it.
                    _Package = Package.Open( _PackageStream, FileMode.Open );
                }
            }
            finally
            {
                fileStream?.Dispose();
            }
        }

        private void CopyStream( Stream source, Stream target )
        {
            // Copies in 4 KB chunks until Read returns 0.
            byte[] buffer = new byte[1024 * 4];
            int nBytesRead = 0;
            while( ( nBytesRead = source.Read( buffer, 0, 1024 * 4 ) ) > 0 )
            {
                target.Write( buffer, 0, nBytesRead );
            }
        }
    }
}
