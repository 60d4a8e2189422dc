/*
 * User account store built on ASP.NET Core Identity types: it fetches, lists by filter, creates,
 * updates and changes passwords, and creation and password changes surface IdentityResult
 * outcomes.
 */
using CRMPelmerel.Application.DTOs;
using Microsoft.AspNetCore.Identity;

namespace CRMPelmerel.Application.Contracts.Persistence;

public interface IUserRepository
{
    Task<UserProfileDTO> GetUser(string id);
    Task<CreateUserResponseDTO> CreateUser(UserDTO userDTO);
    Task UpdateUser(string id, UserDTO userDTO);
    Task<List<UserProfileDTO>> GetUsers(UserFilter userFilter);
    Task<IdentityResult> ChangeUserPassword(string userId, ChangesPasswordDTO changesPasswordDTO);
}
