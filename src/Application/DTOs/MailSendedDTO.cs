/*
 * Pairs a sent MailRequest with an optional result that carries a string Id.
 */
using ValijasApi.Application.Adapters.Email;

namespace CRMPelmerel.Application.DTOs;

public class MailSendedDTO
{
    public MailRequest Request { get; set; }
    public MailSendResultDTO? Result { get; set; }
}

public class MailSendResultDTO
{
    public string Id { get; set; }
}
