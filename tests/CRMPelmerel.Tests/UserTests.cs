/*
 * Drives the registration, login and profile endpoints over HTTP through CrmFactory.
 * RegisterAndLogin registers one fixed account and returns a client that sends the login token as
 * a Bearer header. The other tests build on that account: welcome mail delivery for each
 * configured mail port, register validation, token-protected profile reads, update and search, and
 * password changes checked by logging in again. xUnit creates a new class instance for each test,
 * so each test gets its own factory.
 */
using System.Net.Http.Headers;
using CRMPelmerel.Application.DTOs;
using ValijasApi.Application.DTOs.Authentication;

namespace CRMPelmerel.Tests;

public class UserTests
{
    private readonly CrmFactory _factory = new();

    private async Task<HttpClient> RegisterAndLogin()
    {
        (await _factory.Call(HttpMethod.Post, "/api/User/register", new UserDTO { Email = "ana@x.com", Password = "secret", Nombre = "Ana" })).EnsureSuccessStatusCode();
        // The token from this login is the credential that the returned client sends.
        var login = await _factory.Json<LoginResponseDTO>(HttpMethod.Post, "/api/Auth/login", new LoginDTO { Email = "ana@x.com", Password = "secret" });
        var client = _factory.CreateClient();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", login.Token);
        return client;
    }

    private async Task<HttpStatusCode> Login(string password)
    {
        return (await _factory.Call(HttpMethod.Post, "/api/Auth/login", new LoginDTO { Email = "ana@x.com", Password = password })).StatusCode;
    }

    [Theory]
    [InlineData("2525", true)]
    [InlineData("9", false)]
    public async Task RegisterSendsTheWelcomeMail(string port, bool delivered)
    {
        // The port is set before registering, so the welcome mail sent during registration runs
        // with it. Each InlineData pairs a port with whether delivery is expected.
        _factory.Settings["MailSettings:Port"] = port;
        await RegisterAndLogin();
        var mail = await _factory.Until(c => c.CampaingExecutionDetails.SingleOrDefault(), d => d != null);
        // One tuple checks the address, that Success matches the expected delivery, and that an
        // EmailId is present only when the mail was delivered.
        Assert.Equal(("ana@x.com", delivered, delivered), (mail!.Email, mail.Success, mail.EmailId != null));
    }

    [Theory]
    [InlineData("", "Debe ingresar una contraseña")]
    [InlineData("abc", "Passwords must be at least 5 characters.")]
    [InlineData("other", "Email 'ana@x.com' is already taken.")]
    public async Task RegisterRejectsBadPasswordsAndDuplicates(string password, string error)
    {
        // Registering first makes the same email a duplicate. The empty and three-letter cases
        // still expect their password messages in the response text.
        await RegisterAndLogin();
        var response = await _factory.Call(HttpMethod.Post, "/api/User/register", new UserDTO { Email = "ana@x.com", Password = password });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains(error, await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task TokenGivesProfileListAndUpdates()
    {
        // Without a token, the profile read, the read by id and the update (with id x) must all
        // return Unauthorized.
        foreach (var (method, url) in new[] { (HttpMethod.Get, "userprofile"), (HttpMethod.Get, "x"), (HttpMethod.Put, "x") })
        {
            Assert.Equal(HttpStatusCode.Unauthorized, (await _factory.Call(method, $"/api/User/{url}", new UserDTO())).StatusCode);
        }
        var client = await RegisterAndLogin();
        var profile = (await client.GetFromJsonAsync<UserProfileDTO>("/api/User/userprofile"))!;
        Assert.Equal("Ana", profile.Nombre);

        await client.PutAsJsonAsync($"/api/User/{profile.Id}", new UserDTO { Email = "ana2@x.com", Nombre = "Anita", Apellido = "Paz" });
        Assert.Equal("Paz", (await client.GetFromJsonAsync<UserProfileDTO>($"/api/User/{profile.Id}"))!.Apellido);
        // After the update, the fragments ana2 and Ani are expected to match the one user, and Bo
        // matches none.
        Assert.Single((await client.GetFromJsonAsync<List<UserProfileDTO>>("/api/User/UsersList?Email=ana2&Nombre=Ani"))!);
        Assert.Empty((await client.GetFromJsonAsync<List<UserProfileDTO>>("/api/User/UsersList?Nombre=Bo"))!);
    }

    [Fact]
    public async Task ChangePasswordReplacesTheOldOne()
    {
        var client = await RegisterAndLogin();
        var wrong = await client.PostAsJsonAsync("/api/User/changePassword", new ChangesPasswordDTO { CurrentPassword = "bad", NewPassword = "newpass" });
        Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
        await client.PostAsJsonAsync("/api/User/changePassword", new ChangesPasswordDTO { CurrentPassword = "secret", NewPassword = "newpass" });
        // After the change, the old password must fail login and the new one must succeed.
        Assert.Equal((HttpStatusCode.BadRequest, HttpStatusCode.OK), (await Login("secret"), await Login("newpass")));
    }
}
