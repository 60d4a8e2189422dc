/*
 * User shapes over ASP.NET Core Identity. IUserRepository uses UserDTO for both create and update,
 * so Password is optional. Profiles carry no password at all. The filter has two optional
 * criteria, and creation returns the raw IdentityResult.
 */
using Microsoft.AspNetCore.Identity;

namespace CRMPelmerel.Application.DTOs;

public class UserDTO
{
    public string Email { get; set; }
    public string? Password { get; set; }
    public string? Nombre { get; set; }
    public string? Apellido { get; set; }
}

public class UserProfileDTO
{
    public string Id { get; set; }
    public string? Email { get; set; }
    public string? Nombre { get; set; }
    public string? Apellido { get; set; }
}

public class UserFilter
{
    public string? Email { get; set; }
    public string? Nombre { get; set; }
}

public class ChangesPasswordDTO
{
    public string CurrentPassword { get; set; }
    public string NewPassword { get; set; }
}

public class CreateUserResponseDTO
{
    public IdentityResult Result { get; set; }
}
