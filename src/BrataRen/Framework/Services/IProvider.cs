namespace BrataRen.Framework.Services
{
    public interface IProvider
    {
        /// <summary>
        /// Hands the service another one that it depends on.
        /// </summary>
        void RegisterProvider(IProvider provider);
    }
}
