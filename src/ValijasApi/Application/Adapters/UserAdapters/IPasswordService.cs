/*
 * Password service contract that declares no members.
 */
namespace ValijasApi.Application.Adapters.UserAdapters;

public interface IPasswordService
{
}
