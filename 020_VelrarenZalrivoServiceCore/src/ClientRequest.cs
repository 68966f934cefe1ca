/*
 * Declares a parameterless, void delegate type named ClientRequest.
 */
namespace Velraren.Zalrivo.Service.Core
{
    public delegate void ClientRequest();
}
