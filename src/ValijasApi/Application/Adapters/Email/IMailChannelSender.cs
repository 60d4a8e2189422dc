/*
 * Contract for sending one mail, and its request: recipient, subject, HTML body and optional
 * campaign and execution ids.
 */
namespace ValijasApi.Application.Adapters.Email;

public interface IMailChannelSender
{
    Task Send(MailRequest mailRequest);
}

public class MailRequest
{
    public string Destination { get; set; }
    public string Title { get; set; }
    public string Body { get; set; }
    public string? CampaingId { get; set; }
    public int? ExecutionId { get; set; }
}
