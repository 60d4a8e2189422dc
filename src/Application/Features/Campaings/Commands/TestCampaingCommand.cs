/*
 * Sends a campaign's email to a hand-picked list of addresses as a test. The handler loads the
 * campaign with its schedules and takes the template of the first schedule. It reads the template
 * body from its URL once, then mails that body, titled with the campaign title, to each address in
 * turn.
 */
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Application.DTOs.Campaings;
using ValijasApi.Application.Adapters.Email;

namespace CRMPelmerel.Application.Features.Campaings.Commands;

public class TestCampaingCommand : IRequest
{
    public TestCampaingDTO TestCampaingDTO { get; set; }
}

public class TestCampaingCommandHandler : IRequestHandler<TestCampaingCommand>
{
    private readonly CrmDbContext _context;
    private readonly ITemplatesRepository _templatesRepository;
    private readonly ITemplateReader _templateReader;
    private readonly IMailChannelSender _mailChannelSender;

    public TestCampaingCommandHandler(CrmDbContext context, ITemplatesRepository templatesRepository, ITemplateReader templateReader, IMailChannelSender mailChannelSender)
    {
        _context = context;
        _templatesRepository = templatesRepository;
        _templateReader = templateReader;
        _mailChannelSender = mailChannelSender;
    }

    public async Task Handle(TestCampaingCommand request, CancellationToken cancellationToken)
    {
        var campaingId = request.TestCampaingDTO.CampaingId;
        var campaing = await _context.Campaings.Include(c => c.CampaingSchedules).FirstOrDefaultAsync(c => c.Id == campaingId)
            ?? throw new NotFoundException<string>(campaingId);
        // First throws InvalidOperationException when the campaign has no schedules. With no
        // OrderBy, which schedule counts as first depends on load order. A missing template is
        // also reported with the campaign id.
        var template = await _templatesRepository.GetTemplateFromScheduleId(campaing.CampaingSchedules.First().Id)
            ?? throw new NotFoundException<string>(campaingId);
        var body = _templateReader.ReadTemplate(template.Url);
        // Sends are awaited one at a time, so an exception from one send stops the loop and later
        // addresses are not sent. An empty list sends nothing.
        foreach (var email in request.TestCampaingDTO.Emails)
        {
            await _mailChannelSender.Send(new MailRequest { Destination = email, Title = campaing.Title, Body = body });
        }
    }
}
