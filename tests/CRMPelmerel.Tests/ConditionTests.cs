/*
 * Tests condition filtering, projections and exports against the three seeded clients and two
 * employees, and provides a helper that builds condition lists from short text specs.
 */
using ClosedXML.Excel;
using CRMPelmerel.Application.DTOs.Campaings;

namespace CRMPelmerel.Tests;

public class ConditionTests : IClassFixture<SeededFactory>
{
    private readonly SeededFactory _factory;

    public ConditionTests(SeededFactory factory)
    {
        _factory = factory;
    }

    /// <summary>
    /// Parses "id=value;id=value". The first character is the id digit and the value starts at
    /// index 2, so only ids 0 to 9 fit, and "" gives an empty list. For example,
    /// "1=asuncion;2=centro" becomes ids 1 and 2 with the values asuncion and centro.
    /// </summary>
    public static List<CreateCampaingConditionDTO> Conditions(string spec)
    {
        return spec.Split(';', StringSplitOptions.RemoveEmptyEntries)
            .Select(c => new CreateCampaingConditionDTO { ConditionId = c[0] - '0', Value = c[2..] }).ToList();
    }

    [Fact]
    public async Task CacheHoldsEveryClient()
    {
        Assert.Equal(3, (await _factory.Get<List<Cliente>>("/api/ClientsExporter/get-all-clients")).Count);
    }

    /// <summary>
    /// The counts follow from the seed data. "1=asuncion" matches both Asuncion and ASUNCION
    /// because case is ignored. Adding 1=luque gives 3, because values that share an id are
    /// alternatives. Adding 2=centro narrows the result to one client, because different ids must
    /// all hold. With isCampaing set, only the Asuncion client that has a Mail remains.
    /// </summary>
    [Theory]
    [InlineData("", "", 3)]
    [InlineData("1=asuncion", "", 2)]
    [InlineData("1=asuncion;1=luque", "", 3)]
    [InlineData("1=asuncion;2=centro", "", 1)]
    [InlineData("1=asuncion;2=centro;2=norte", "", 2)]
    [InlineData("1=asuncion", "?isCampaing=true", 1)]
    [InlineData("1=asuncion", "?isCampaing=true&isPhoneCampaing=true", 2)]
    [InlineData("3=centro;4=VENDEDOR", "-employee", 1)]
    [InlineData("3=centro", "-employee?isCampaing=true", 1)]
    public async Task ProjectionCountsTheMatchingRows(string conditions, string route, int count)
    {
        var projection = await _factory.Json<CampaingConditionsProjectionDTO>(HttpMethod.Post, "/api/CampaingConditions/project" + route, Conditions(conditions));
        Assert.Equal(count, projection.Count);
    }

    [Fact]
    public async Task ConditionsAreStoredForACampaing()
    {
        var campaing = await _factory.Json<CampaingDTO>(HttpMethod.Post, "/api/Campaings", new CampaingCreationDTO { Title = "T" });
        var conditions = Conditions("1=Luque;2=Centro");
        // Binds every condition to the new campaign before saving.
        conditions.ForEach(c => c.CampaingId = campaing.Id);
        Assert.All(await _factory.Json<List<CampaingConditionDTO>>(HttpMethod.Post, "/api/CampaingConditions", conditions), c => Assert.NotEqual(0, c.Id));
        Assert.Equal(2, (await _factory.Get<List<CampaingConditionDTO>>($"/api/CampaingConditions/{campaing.Id}")).Count);
    }

    [Theory]
    [InlineData("ClientsExporter/export-clients", "1=asuncion", 2)]
    [InlineData("EmployeeExporter/export-employees", "4=gerente", 1)]
    public async Task XlsxExportHoldsTheMatchingRows(string url, string conditions, int count)
    {
        var response = await _factory.Call(HttpMethod.Post, $"/api/{url}/xlsx", Conditions(conditions));
        using var workbook = new XLWorkbook(await response.Content.ReadAsStreamAsync());
        // The table's header row adds one to the count of used rows.
        Assert.Equal(count + 1, workbook.Worksheet(1).RowsUsed().Count());
    }

    [Fact]
    public async Task CsvExportHasAHeaderAndTheMatchingRows()
    {
        var response = await _factory.Call(HttpMethod.Post, "/api/ClientsExporter/export-clients/csv", Conditions("1=luque"));
        // Client 3 has no Nombre or Celular, so those fields are empty quoted strings.
        Assert.Equal("CodCliente,Nombre,Mail,Celular,Ciudad,Sucursal\n\"3\",\"\",\"cy@x.com\",\"\",\"Luque\",\"Centro\"", await response.Content.ReadAsStringAsync());
    }
}
