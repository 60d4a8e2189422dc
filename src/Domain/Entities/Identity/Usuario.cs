/*
 * Identity user with optional Nombre and Apellido fields, and a role type that adds nothing.
 */
using Microsoft.AspNetCore.Identity;

namespace CRMPelmerel.Domain.Entities.Identity;

public class Usuario : IdentityUser
{
    public string? Nombre { get; set; }
    public string? Apellido { get; set; }
}

public class Rol : IdentityRole
{
}
