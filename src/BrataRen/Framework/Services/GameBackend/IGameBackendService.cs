/*
 * Game backend service contract, adding nothing beyond IProvider's RegisterProvider.
 */
namespace BrataRen.Framework.Services.GameBackend
{
    public interface IGameBackendService : IProvider
    {
    }
}
