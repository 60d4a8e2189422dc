/*
 * EF context over the city, brand, article and commission tables, configured with the "Aplication"
 * connection string. The DbSet property names become the table names by convention.
 */
using CRMPelmerel.Domain.EntitiesSync;

namespace CRMPelmerel.Infraestructure.Persistence;

public class AplicationDbContent : DbContext
{
    public AplicationDbContent(DbContextOptions<AplicationDbContent> options) : base(options)
    {
    }

    public DbSet<Ciudad> Ciudades { get; set; }
    public DbSet<ComisionCrisMarca> ComisionesCrisMarca { get; set; }
    public DbSet<MaestroArticulo> Maestro_Articulo { get; set; }
    public DbSet<MarcaArticulo> Marcas_Articulos { get; set; }
    public DbSet<MarcaCristal> MarcasCristales { get; set; }
    public DbSet<MaestroArticuloComision> MaestroArticuloComisiones { get; set; }
}
