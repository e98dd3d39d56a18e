/*
 * A single Close method for types that can be asked to close.
 */
namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    public interface ICloseable
    {
        void Close();
    }
}
