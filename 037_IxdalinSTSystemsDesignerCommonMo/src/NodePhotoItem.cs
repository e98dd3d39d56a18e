/*
 * Holds a photo as a pair of string and bytes. It is either given directly or fetched by an async
 * request that replaces the default image when it finishes, then raises PropertyChanged for Photo.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class NodePhotoItem : INotifyPropertyChanged
    {
        public NodePhotoItem(Tuple<string, byte[]> loadedImage)
        {
            Photo = loadedImage;
        }

        public NodePhotoItem(Tuple<string, byte[]> defaultImage, Func<Task<Tuple<string, byte[]>>> imageRequest)
        {
            Photo = defaultImage;
            LoadPhoto(imageRequest);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Tuple<string, byte[]> Photo { get; private set; }

        private async Task LoadPhoto(Func<Task<Tuple<string, byte[]>>> imageRequest)
        {
            // Any result, including null, replaces the default image.
            Photo = await imageRequest();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Photo)));
        }
    }
}
