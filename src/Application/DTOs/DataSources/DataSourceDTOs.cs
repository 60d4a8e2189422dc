/*
 * Data source shapes: a header of Id and Name, and detail rows with an optional name, email and
 * phone. The Full DTO joins the header with its details, and the count DTO carries a single total.
 */
namespace CRMPelmerel.Application.DTOs.DataSources;

public class DataSourceCreationDTO
{
    public string Name { get; set; }
    public List<DataSourceDetailDTO> Details { get; set; }
}

public class DataSourceDetailDTO
{
    public string? Name { get; set; }
    public string? Email { get; set; }
    public string? Phone { get; set; }
}

public class DataSourceCabDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
}

public class DataSourceCabFullDTO : DataSourceCabDTO
{
    public List<DataSourceDetailDTO> Details { get; set; }
}

public class DataSourceClientsCountDTO
{
    public int Count { get; set; }
}
