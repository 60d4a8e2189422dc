/*
 * Tests the Danan campaign API: creation, update and deletion, the phone projection, and a test
 * send.
 */
using CRMPelmerel.Application.DTOs.DananCampaings;

namespace CRMPelmerel.Tests;

public class DananTests : IClassFixture<SeededFactory>
{
    private readonly SeededFactory _factory;

    public DananTests(SeededFactory factory)
    {
        _factory = factory;
    }

    [Fact]
    public async Task DananCampaingIsCreatedUpdatedAndDeleted()
    {
        var created = await _factory.Json<DananCampaingDTO>(HttpMethod.Post, "/api/DananCampaing", new DananCampaingCreationDTO { Name = "D", DananConversationId = 7, Conditions = ConditionTests.Conditions("1=luque") });
        // The update replaces the name, the conversation id and the conditions, as the single
        // norte condition below shows.
        await _factory.Call(HttpMethod.Put, $"/api/DananCampaing/{created.Id}", new DananCampaingCreationDTO { Name = "E", DananConversationId = 8, Conditions = ConditionTests.Conditions("2=norte") });
        var updated = await _factory.Get<DananCampaingDTO>($"/api/DananCampaing/{created.Id}");
        Assert.Equal((8, "norte"), (updated.DananConversationId, Assert.Single(updated.Conditions).Value));
        Assert.Contains(await _factory.Get<List<DananCampaingDTO>>("/api/DananCampaing"), d => d.Name == "E");

        await _factory.Call(HttpMethod.Delete, $"/api/DananCampaing/{created.Id}");
        Assert.DoesNotContain(await _factory.Get<List<DananCampaingDTO>>("/api/DananCampaing"), d => d.Id == created.Id);
    }

    [Fact]
    public async Task ProjectionCountsClientsWithACelular()
    {
        // Two seeded clients are in Centro, but only one has a Celular, so the count is 1.
        var request = new DananCampaingProjectionRequestDTO { Conditions = ConditionTests.Conditions("2=centro") };
        Assert.Equal(1, (await _factory.Json<CampaingConditionsProjectionDTO>(HttpMethod.Post, "/api/DananCampaingConditions/project", request)).Count);
    }

    [Fact]
    public async Task TestReachesThePhonesThroughDanan()
    {
        // The test expects the response to carry conversation 42 and both phones in the order
        // sent.
        var response = await _factory.Json<DananExecutionResponseDTO>(HttpMethod.Post, "/api/DananCampaing/test/42", new DananCampaingTestDTO { Phones = ["0981", "0982"] });
        Assert.Equal((42, "0981,0982"), (response.ConversationId, string.Join(",", response.Phones)));
    }
}
