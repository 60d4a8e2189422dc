/*
 * Login input and its result: a success flag, a token on success, and an error list that starts
 * empty.
 */
namespace ValijasApi.Application.DTOs.Authentication;

public class LoginDTO
{
    public string Email { get; set; }
    public string Password { get; set; }
}

public class LoginResponseDTO
{
    public bool IsSuccess { get; set; }
    public string? Token { get; set; }
    public List<string> Errors { get; set; } = new();
}
