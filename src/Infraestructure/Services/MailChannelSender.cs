/*
 * Sends one HTML mail over SMTP using the MailSettings section, then posts the outcome to a shared
 * channel so that whatever reads the channel learns of every attempt. A send that throws is logged
 * and reported with a null Result.
 */
using System.Net;
using System.Net.Mail;
using System.Threading.Channels;
using CRMPelmerel.Application.DTOs;
using ValijasApi.Application.Adapters.Email;

namespace CRMPelmerel.Infraestructure.Services;

public class MailChannelSender : IMailChannelSender
{
    private readonly IConfiguration _configuration;
    private readonly Channel<MailSendedDTO> _channel;
    private readonly ILogger<MailChannelSender> _logger;

    public MailChannelSender(IConfiguration configuration, Channel<MailSendedDTO> channel, ILogger<MailChannelSender> logger)
    {
        _configuration = configuration;
        _channel = channel;
        _logger = logger;
    }

    public async Task Send(MailRequest mailRequest)
    {
        var settings = _configuration.GetSection("MailSettings");
        MailSendResultDTO? result = null;
        try
        {
            // The generated Message-ID is also returned as the result Id, so a sent mail can be
            // matched to its header.
            var id = $"<{Guid.NewGuid()}@{settings["Host"]}>";
            using var message = new MailMessage(settings["From"]!, mailRequest.Destination, mailRequest.Title, mailRequest.Body) { IsBodyHtml = true };
            message.Headers.Add("Message-ID", id);
            using var client = new SmtpClient(settings["Host"], settings.GetValue<int>("Port"))
            {
                EnableSsl = settings.GetValue<bool>("EnableSsl"),
                Credentials = new NetworkCredential(settings["UserName"], settings["Password"])
            };
            await client.SendMailAsync(message);
            result = new MailSendResultDTO { Id = id };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Mail to {Destination} was not sent", mailRequest.Destination);
        }

        // This write runs after both success and failure, so each Send call writes one record.
        await _channel.Writer.WriteAsync(new MailSendedDTO { Request = mailRequest, Result = result });
    }
}
