/*
 * Immutable photo of a credential holder; the constructor rejects a missing photo id or holder id,
 * while the image type and bytes may be null.
 */
using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    public class CredentialHolderPhoto
    {
        public CredentialHolderPhoto(string id, string credentialHolderId, string imageType, byte[] image)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            if (string.IsNullOrEmpty(credentialHolderId))
            {
                throw new ArgumentNullException(nameof(credentialHolderId));
            }

            // The byte array is stored by reference, so later changes to the caller's array show
            // through Image.
            Id = id;
            CredentialHolderId = credentialHolderId;
            ImageType = imageType;
            Image = image;
        }

        [System.ComponentModel.DataAnnotations.Required]
        public string Id { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public string CredentialHolderId { get; }

        public string ImageType { get; }

        public byte[] Image { get; }
    }
}
