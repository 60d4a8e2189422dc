/*
 * Declares login: a LoginDTO in, a LoginResponseDTO out, asynchronously.
 */
using ValijasApi.Application.DTOs.Authentication;

namespace CRMPelmerel.Application.Adapters.Authentication;

public interface IAuthService
{
    Task<LoginResponseDTO> Login(LoginDTO loginDTO);
}
