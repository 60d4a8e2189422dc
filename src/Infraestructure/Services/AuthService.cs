/*
 * Checks an email and password against ASP.NET Core Identity. When both match, it issues an
 * HS256-signed JSON Web Token that carries the user id and is valid for eight hours. When either
 * does not match, it returns an unsuccessful response with one error message instead.
 */
using System.Security.Claims;
using System.Text;
using CRMPelmerel.Application.Adapters.Authentication;
using CRMPelmerel.Domain.Entities.Identity;
using Microsoft.AspNetCore.Identity;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using ValijasApi.Application.DTOs.Authentication;

namespace CRMPelmerel.Infraestructure.Services;

public class AuthService : IAuthService
{
    private readonly UserManager<Usuario> _userManager;
    private readonly IConfiguration _configuration;

    public AuthService(UserManager<Usuario> userManager, IConfiguration configuration)
    {
        _userManager = userManager;
        _configuration = configuration;
    }

    public async Task<LoginResponseDTO> Login(LoginDTO loginDTO)
    {
        var user = await _userManager.FindByEmailAsync(loginDTO.Email);
        if (user == null || !await _userManager.CheckPasswordAsync(user, loginDTO.Password))
        {
            // The same message is returned whether the email is unknown or the password is wrong,
            // and Token stays null.
            return new LoginResponseDTO { Errors = { "Usuario o contraseña incorrectos" } };
        }

        // The signing key is the UTF-8 bytes of AuthenticationSettings:Key; if that setting is
        // absent, GetBytes receives null and throws.
        var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["AuthenticationSettings:Key"]!));
        var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Subject = new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, user.Id) }),
            Expires = DateTime.UtcNow.AddHours(8),
            SigningCredentials = new SigningCredentials(key, SecurityAlgorithms.HmacSha256)
        });
        return new LoginResponseDTO { IsSuccess = true, Token = token };
    }
}
