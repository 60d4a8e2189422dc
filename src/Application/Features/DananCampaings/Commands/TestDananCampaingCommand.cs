/*
 * Runs a Danan conversation against a test phone list by POSTing to the Danan service and
 * returning its reply.
 */
using CRMPelmerel.Application.DTOs.DananCampaings;

namespace CRMPelmerel.Application.Features.DananCampaings.Commands;

public class TestDananCampaingCommand : IRequest<DananExecutionResponseDTO>
{
    public DananCampaingTestDTO DananCampaingTestDTO { get; set; }
    public int DananConversationId { get; set; }
}

public class TestDananCampaingCommandHandler : IRequestHandler<TestDananCampaingCommand, DananExecutionResponseDTO>
{
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IConfiguration _configuration;

    public TestDananCampaingCommandHandler(IHttpClientFactory httpClientFactory, IConfiguration configuration)
    {
        _httpClientFactory = httpClientFactory;
        _configuration = configuration;
    }

    public async Task<DananExecutionResponseDTO> Handle(TestDananCampaingCommand request, CancellationToken cancellationToken)
    {
        var execution = new { ConversationId = request.DananConversationId, request.DananCampaingTestDTO.Phones };
        // The base address comes from the Danan:Url configuration key. PostAsJsonAsync serializes
        // the anonymous body with the web defaults, so the fields go out as conversationId and
        // phones.
        var response = await _httpClientFactory.CreateClient().PostAsJsonAsync($"{_configuration["Danan:Url"]}/api/executions", execution);
        // A non-success status throws HttpRequestException here, before any body is read.
        response.EnsureSuccessStatusCode();
        return (await response.Content.ReadFromJsonAsync<DananExecutionResponseDTO>())!;
    }
}
