/*
 * Returns the current user's NameIdentifier claim, or null when that claim is absent.
 */
using System.Security.Claims;

namespace CRMPelmerel.Infraestructure.ExtensionMethods;

public static class HttpContextExtensions
{
    public static string? GetUserId(this HttpContext httpContext)
    {
        return httpContext.User.FindFirstValue(ClaimTypes.NameIdentifier);
    }
}
