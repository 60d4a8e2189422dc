/*
 * Seeds the reference databases for the shared test fixture. The tests check the read-only list
 * endpoints, their not-found answers on empty tables, the conditions catalogue and the Swagger
 * document.
 */
using System.Text.Json;
using CRMPelmerel.Domain.Entities;
using CRMPelmerel.Infraestructure.Persistence.SQLSecundaria;
using CRMPelmerel.Infraestructure.Persistence.SqlServerRepo;

namespace CRMPelmerel.Tests;

/// <summary>
/// Each test class gets its own instance, and so its own temporary folder; the constructor writes
/// every seed row before any test of that class runs.
/// </summary>
public class SeededFactory : CrmFactory
{
    public SeededFactory()
    {
        // Some rows have an empty Descripcion or Modelo, and the list tests expect those rows to
        // be left out.
        Seed<AplicationDbContent>("Aplication",
            new Ciudad { CodCiudad = "01", Descripcion = "Asuncion" }, new Ciudad { CodCiudad = "02", Descripcion = "" },
            new ComisionCrisMarca { Marca = "RB", Comision = 5 },
            new MaestroArticulo { Codigo = "A1", Descripcion = "Lente", Modelo = "M1" }, new MaestroArticulo { Codigo = "A2", Descripcion = "Aro", Modelo = "" },
            new MarcaArticulo { CodMarca = "RB", Descripcion = "Ray-Ban" }, new MarcaArticulo { CodMarca = "XX", Descripcion = "" },
            new MarcaCristal { CodMarca = "ZE", Descripcion = "Zeiss" },
            new MaestroArticuloComision { Codigo = "C1", Marca = "RB", Descripcion = "Ray" }, new MaestroArticuloComision { Codigo = "C2", Marca = "OK", Descripcion = "Oak" });
        Seed<SqlServerRepoDbContext>("WINLEDGEREPOSXML",
            new Cliente { CodCliente = "1", Mail = "ana@x.com", Celular = "0981", Ciudad = "Asuncion", Sucursal = "Centro" },
            new Cliente { CodCliente = "2", Celular = "0982", Ciudad = "ASUNCION", Sucursal = "Norte" },
            new Cliente { CodCliente = "3", Mail = "cy@x.com", Ciudad = "Luque", Sucursal = "Centro" },
            new Sucursal { CodSucursal = "S1", Nombre = "Centro" }, new Sucursal { CodSucursal = "S2", Nombre = "Norte" });
        Seed<SQLSecundariaDbContext>("secundaria",
            new Empleado { CodEmpleado = "E1", Email = "eva@x.com", Sucursal = "Centro", Cargo = "Vendedor" },
            new Empleado { CodEmpleado = "E2", Sucursal = "Centro", Cargo = "Gerente" });
        Seed<CrmDbContext>("CRM", new Tag { Name = "VIP" });
    }
}

public class ReferenceListsTests : IClassFixture<SeededFactory>
{
    private readonly SeededFactory _factory;

    public ReferenceListsTests(SeededFactory factory)
    {
        _factory = factory;
    }

    /// <summary>
    /// Ciudades, MaestroArticulo and MarcasArticulos each seed two rows but expect one, because the
    /// row with empty text drops out. MaestroArticuloComisiones/RB keeps only C1, whose Marca is
    /// RB, and filterByName=Cen keeps only Centro.
    /// </summary>
    [Theory]
    [InlineData("Ciudades", 1)]
    [InlineData("ComisionesCrisMarca", 1)]
    [InlineData("MaestroArticulo", 1)]
    [InlineData("MarcasArticulos", 1)]
    [InlineData("MarcasCristales", 1)]
    [InlineData("MaestroArticuloComisiones", 2)]
    [InlineData("MaestroArticuloComisiones/RB", 1)]
    [InlineData("Sucursals", 2)]
    [InlineData("Sucursals?filterByName=Cen", 1)]
    [InlineData("Tags", 1)]
    public async Task ListReturnsTheFilteredRows(string url, int count)
    {
        Assert.Equal(count, (await _factory.Get<JsonElement>("/api/" + url)).GetArrayLength());
    }

    [Fact]
    public async Task EmptyTablesAnswerNotFound()
    {
        // A factory with no seed rows has empty tables; it is disposed at the end of the test.
        using var factory = new CrmFactory();
        foreach (var url in new[] { "Ciudades", "ComisionesCrisMarca", "MaestroArticulo", "MarcasArticulos", "MarcasCristales", "MaestroArticuloComisiones", "MaestroArticuloComisiones/RB" })
        {
            var response = await factory.Call(HttpMethod.Get, "/api/" + url);
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.StartsWith("No se encontraron", await response.Content.ReadAsStringAsync());
        }
    }

    [Theory]
    [InlineData("", "Ciudad,Sucursal")]
    [InlineData("?Destination=EMPLOYEE", "Sucursal,Cargo")]
    public async Task ConditionsCatalogueIsSeededByDestination(string query, string fields)
    {
        // Neither factory seeds conditions, so this catalogue comes from the application. The
        // default destination lists Ciudad then Sucursal, and EMPLOYEE lists Sucursal then Cargo.
        var conditions = await _factory.Get<List<ConditionDTO>>("/api/Conditions" + query);
        Assert.Equal(fields, string.Join(",", conditions.Select(c => c.Field)));
    }

    [Fact]
    public async Task SwaggerDescribesTheApi()
    {
        // The factory runs the host in Development, and here both the JSON document and the UI
        // page must be served.
        Assert.Contains("/api/Campaings", await _factory.CreateClient().GetStringAsync("/swagger/v1/swagger.json"));
        Assert.Equal(HttpStatusCode.OK, (await _factory.Call(HttpMethod.Get, "/swagger/index.html")).StatusCode);
    }
}
