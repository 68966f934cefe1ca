/*
 * Contract that checks a user name and password hash and returns a yes-or-no result.
 */
namespace Velraren.Zalrivo.Service.Core
{
    public interface IAuth
    {
        bool IsValid(string username, string passwordHash);
    }
}
