/*
 * Immutable image payload pairing a type string with its bytes; the constructor throws
 * ArgumentNullException if either argument is null, while an empty type string or an empty array
 * is accepted.
 */
using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// Describes an Image.
	/// </summary>
	public class Image
    {
		public Image(string imageType, byte[] imageData)
        {
            this.ImageType = imageType ?? throw new ArgumentNullException(nameof(imageType));
            this.ImageData = imageData ?? throw new ArgumentNullException(nameof(imageData));
        }

        [System.ComponentModel.DataAnnotations.Required]
        public string ImageType { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public byte[] ImageData { get; } 
    }
}
