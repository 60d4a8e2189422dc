/*
 * A Campaing owns schedules and conditions. Each schedule points to a template and has a sending
 * window. A condition pairs a Condition definition with a value and belongs either to a Campaing
 * or to a DananCampaing.
 */
namespace CRMPelmerel.Domain.Entities;

public class Campaing
{
    /// <summary>
    /// The Guid initializer sets this Id at construction, so it is known before the row is saved.
    /// </summary>
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string Title { get; set; }
    public string? Description { get; set; }
    public bool Active { get; set; }
    public int CampaingDataOriginId { get; set; }
    public int? CampaingDataSourceCABId { get; set; }
    public List<CampaingSchedule> CampaingSchedules { get; set; } = new();
    public List<CampaingCondition> CampaingConditions { get; set; } = new();
}

public class CampaingSchedule
{
    public int Id { get; set; }
    public string CampaingId { get; set; }
    public string TemplateId { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    /// <summary>
    /// A value of 0 or less means the schedule sends only once, because the readiness check resends
    /// only when this is positive.
    /// </summary>
    public int FrequencyDays { get; set; }
    /// <summary>
    /// Stays null until the first send, then UpdateLastSent stamps it with local time.
    /// </summary>
    public DateTime? LastSent { get; set; }
}

public class CampaingCondition
{
    public int Id { get; set; }
    public string? CampaingId { get; set; }
    public int? DananCampaingId { get; set; }
    public int ConditionId { get; set; }
    public string Value { get; set; }
}

public class Condition
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Field { get; set; }
    public string Destination { get; set; }
}

public class DananCampaing
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int DananConversationId { get; set; }
    public List<CampaingCondition> Conditions { get; set; } = new();
}
