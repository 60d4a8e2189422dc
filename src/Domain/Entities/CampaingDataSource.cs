/*
 * A data source header (CAB) with its contact rows (DET), linked by CampaingDataSourceCABId. Each
 * row's name, email and phone are optional.
 */
namespace CRMPelmerel.Domain.Entities;

public class CampaingDataSourceCAB
{
    public int Id { get; set; }
    public string Name { get; set; }
    public List<CampaingDataSourceDET> Details { get; set; } = new();
}

public class CampaingDataSourceDET
{
    public int Id { get; set; }
    public int CampaingDataSourceCABId { get; set; }
    public string? Name { get; set; }
    public string? Email { get; set; }
    public string? Phone { get; set; }
}
