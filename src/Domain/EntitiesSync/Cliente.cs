/*
 * Client, employee and branch entities read through SqlServerRepoDbContext and
 * SQLSecundariaDbContext, each keyed by a string code marked [Key]. Cliente and Empleado name
 * their Sucursal as a plain string, with no navigation property.
 */
using System.ComponentModel.DataAnnotations;

namespace CRMPelmerel.Domain.EntitiesSync;

public class Cliente
{
    [Key]
    public string CodCliente { get; set; }
    public string? Nombre { get; set; }
    public string? Mail { get; set; }
    public string? Celular { get; set; }
    public string? Ciudad { get; set; }
    public string? Sucursal { get; set; }
}

public class Empleado
{
    [Key]
    public string CodEmpleado { get; set; }
    public string? Nombre { get; set; }
    public string? Email { get; set; }
    public string? Sucursal { get; set; }
    public string? Cargo { get; set; }
}

public class Sucursal
{
    [Key]
    public string CodSucursal { get; set; }
    public string? Nombre { get; set; }
}
