/*
 * Records campaign runs. A metadata row holds the counts for one execution, and detail rows record
 * each recipient email with a success flag.
 */
namespace CRMPelmerel.Domain.Entities;

public class CampaingExecutionMetadata
{
    public int Id { get; set; }
    public string? CampaingId { get; set; }
    /// <summary>
    /// Numbers runs per campaign starting at 1. The next value is the highest stored ExecutionId
    /// plus one.
    /// </summary>
    public int ExecutionId { get; set; }
    public int BoundedEmails { get; set; }
    public int SeenEmails { get; set; }
    public int Coincidences { get; set; }
    public DateTime ExecutionTime { get; set; }
}

public class CampaingExecutionDetail
{
    public int Id { get; set; }
    public string? CampaingId { get; set; }
    public int ExecutionId { get; set; }
    public string? EmailId { get; set; }
    public string Email { get; set; }
    public bool Success { get; set; }
    public DateTime ExecutionTime { get; set; }
}
