/*
 * CreateCampaingConditionDTO pairs a condition id with a value and an optional campaign.
 * CampaingConditionDTO adds its own Id and an optional Danan campaign link, so both campaign kinds
 * share one condition type. ConditionDTO describes a condition definition, and the projection DTO
 * carries only a count.
 */
namespace CRMPelmerel.Application.DTOs.CampaingConditions;

public class CreateCampaingConditionDTO
{
    public string? CampaingId { get; set; }
    public int ConditionId { get; set; }
    public string Value { get; set; }
}

public class CampaingConditionDTO : CreateCampaingConditionDTO
{
    public int Id { get; set; }
    public int? DananCampaingId { get; set; }
}

public class ConditionDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Field { get; set; }
    public string Destination { get; set; }
}

public class CampaingConditionsProjectionDTO
{
    public int Count { get; set; }
}
