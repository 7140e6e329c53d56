/*
 * Supplies the player's ID, which ConfigABTestProvider sends with its request.
 */
namespace BrataRen.Framework.Services.UserService
{
    public interface IUserService : IProvider
    {
        string GetUserID();
    }
}
