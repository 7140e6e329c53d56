/*
 * Advertising provider contract; it adds no members beyond IProvider's RegisterProvider.
 */
namespace BrataRen.Framework.Services.Advertising
{
    public interface IAdvertising : IProvider
    {
    }
}
