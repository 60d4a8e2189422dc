/*
 * Holds a required CodSucursal string and an optional Nombre.
 */
namespace CRMPelmerel.Application.DTOs.Sucursals;

public class SucursalDTO
{
    public string CodSucursal { get; set; }
    public string? Nombre { get; set; }
}
