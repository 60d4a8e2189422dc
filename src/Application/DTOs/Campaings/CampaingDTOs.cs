/*
 * Campaign shapes for creating, reading, testing and execution reporting. CampaingCreationDTO
 * holds the scalar fields, and two types extend it. CampaingDTO adds a string Id and stored
 * schedules and conditions. CreateCampaingWithAllPropertiesDTO adds creation-time schedules and
 * conditions, so a whole campaign can be mapped in one call.
 */
using CRMPelmerel.Application.DTOs.CampaingConditions;

namespace CRMPelmerel.Application.DTOs.Campaings;

public class CampaingCreationDTO
{
    public string Title { get; set; }
    public string? Description { get; set; }
    public bool Active { get; set; }
    public int CampaingDataOriginId { get; set; }
    public int? CampaingDataSourceCABId { get; set; }
}

public class CampaingDTO : CampaingCreationDTO
{
    public string Id { get; set; }
    public List<CampaingScheduleDTO> CampaingSchedules { get; set; }
    public List<CampaingConditionDTO> CampaingConditions { get; set; }
}

public class CreateCampaingWithAllPropertiesDTO : CampaingCreationDTO
{
    public List<CampaingScheduleCreationDTO> CampaingSchedules { get; set; }
    public List<CreateCampaingConditionDTO> CampaingConditions { get; set; }
}

public class CampaingScheduleCreationDTO
{
    public string TemplateId { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int FrequencyDays { get; set; }
}

public class CampaingScheduleDTO : CampaingScheduleCreationDTO
{
    public int Id { get; set; }
    public DateTime? LastSent { get; set; }
}

public class TestCampaingDTO
{
    /// <summary>
    /// Id of the campaign whose first schedule's template TestCampaingCommand mails to each address
    /// in Emails.
    /// </summary>
    public string CampaingId { get; set; }
    public List<string> Emails { get; set; }
}

/// <summary>
/// One summary row of counts per execution of a campaign.
/// </summary>
public class CampaingExecutionMetadataDTO
{
    public int Id { get; set; }
    public string? CampaingId { get; set; }
    public int ExecutionId { get; set; }
    public int BoundedEmails { get; set; }
    public int SeenEmails { get; set; }
    public int Coincidences { get; set; }
    public DateTime ExecutionTime { get; set; }
}

/// <summary>
/// One row per recipient. CampaingId and ExecutionId link it to a metadata row, and
/// GetCampaingExecutionDetailQuery filters on both.
/// </summary>
public class CampaingExecutionDetailDTO
{
    public int Id { get; set; }
    public string? CampaingId { get; set; }
    public int ExecutionId { get; set; }
    public string? EmailId { get; set; }
    public string Email { get; set; }
    public bool Success { get; set; }
    public DateTime ExecutionTime { get; set; }
}
