/*
 * Entities read through AplicationDbContent. Each is keyed by a string code marked [Key], because
 * none of the key names follows EF's Id naming convention. Apart from the decimal Comision, every
 * other column is a nullable string.
 */
using System.ComponentModel.DataAnnotations;

namespace CRMPelmerel.Domain.EntitiesSync;

public class Ciudad
{
    [Key]
    public string CodCiudad { get; set; }
    public string? Descripcion { get; set; }
}

public class ComisionCrisMarca
{
    [Key]
    public string Marca { get; set; }
    public decimal Comision { get; set; }
}

public class MaestroArticulo
{
    [Key]
    public string Codigo { get; set; }
    public string? Descripcion { get; set; }
    public string? Modelo { get; set; }
}

public class MarcaArticulo
{
    [Key]
    public string CodMarca { get; set; }
    public string? Descripcion { get; set; }
}

public class MarcaCristal
{
    [Key]
    public string CodMarca { get; set; }
    public string? Descripcion { get; set; }
}

public class MaestroArticuloComision
{
    [Key]
    public string Codigo { get; set; }
    public string? Marca { get; set; }
    public string? Descripcion { get; set; }
}
