/*
 * End-to-end tests of campaigns through the HTTP API, with one SeededFactory shared across the
 * class. Rows are created with Guid titles or names and found again by them, because other tests
 * add to the same databases. Background sends are awaited by polling the CRM database with Until,
 * and readiness rules are checked directly against the schedule repository.
 */
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using CRMPelmerel.Application.DTOs.Campaings;
using CRMPelmerel.Application.DTOs.DataSources;
using CRMPelmerel.Domain.Entities;
using CRMPelmerel.HostedServices;
using Microsoft.Extensions.Hosting;

namespace CRMPelmerel.Tests;

public class CampaingTests : IClassFixture<SeededFactory>
{
    private readonly SeededFactory _factory;

    public CampaingTests(SeededFactory factory)
    {
        _factory = factory;
    }

    /// <summary>
    /// Creates an active campaign with one schedule that started yesterday on a freshly uploaded
    /// template, and returns it as the API lists it. origin is sent as CampaingDataOriginId, and
    /// conditions use the ConditionTests.Conditions text spec.
    /// </summary>
    private async Task<CampaingDTO> CreateFull(int origin, string conditions = "", int? dataSourceId = null, bool active = true)
    {
        var title = Guid.NewGuid().ToString();
        (await _factory.Call(HttpMethod.Post, "/api/Campaings/full", new CreateCampaingWithAllPropertiesDTO
        {
            Title = title, Active = active, CampaingDataOriginId = origin, CampaingDataSourceCABId = dataSourceId,
            CampaingSchedules = [new() { TemplateId = (await TemplateTests.Upload(_factory)).Id, StartDate = DateTime.Now.AddDays(-1) }],
            CampaingConditions = ConditionTests.Conditions(conditions)
        })).EnsureSuccessStatusCode();
        return (await _factory.Get<List<CampaingDTO>>("/api/Campaings")).Single(c => c.Title == title);
    }

    private async Task<int> CreateDataSource()
    {
        var name = Guid.NewGuid().ToString();
        // Two details are posted, so the count endpoint should report 2.
        await _factory.Call(HttpMethod.Post, "/api/CampaingDataSource", new DataSourceCreationDTO { Name = name, Details = [new() { Email = "x@y.com" }, new() { Email = "z@y.com" }] });
        return (await _factory.Get<List<DataSourceCabDTO>>("/api/CampaingDataSource")).Single(d => d.Name == name).Id;
    }

    [Fact]
    public async Task DataSourceIsCreatedReadCountedAndDeleted()
    {
        var id = await CreateDataSource();
        Assert.Equal("z@y.com", (await _factory.Get<DataSourceCabFullDTO>($"/api/CampaingDataSource/{id}")).Details[1].Email);
        Assert.Equal(2, (await _factory.Get<DataSourceClientsCountDTO>($"/api/CampaingDataSource/{id}/count")).Count);
        await _factory.Call(HttpMethod.Delete, $"/api/CampaingDataSource/{id}");
        Assert.DoesNotContain(await _factory.Get<List<DataSourceCabDTO>>("/api/CampaingDataSource"), d => d.Id == id);
    }

    [Fact]
    public async Task CampaingIsCreatedReadAndDeleted()
    {
        var response = await _factory.Call(HttpMethod.Post, "/api/Campaings", new CampaingCreationDTO { Title = "Plain" });
        Assert.Equal(HttpStatusCode.Created, response.StatusCode);
        var id = (await _factory.Get<CampaingDTO>(response.Headers.Location!.PathAndQuery)).Id;

        Assert.Equal(HttpStatusCode.OK, (await _factory.Call(HttpMethod.Delete, $"/api/Campaings/{id}")).StatusCode);
        // A second delete of the same id answers NotFound, and a read then returns the
        // NotFoundException message as its body.
        Assert.Equal(HttpStatusCode.NotFound, (await _factory.Call(HttpMethod.Delete, $"/api/Campaings/{id}")).StatusCode);
        var missing = await _factory.Call(HttpMethod.Get, $"/api/Campaings/{id}");
        Assert.Equal($"Entity not found with Id: {id}", await missing.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task UpdateReplacesSchedulesAndConditionsAndStatusToggles()
    {
        var id = (await CreateFull(1, "1=asuncion")).Id;
        // The update carries new schedules and conditions. The single values asserted below show
        // that the old ones are replaced rather than added to, and changeStatus turns the active
        // campaign inactive.
        var update = new CreateCampaingWithAllPropertiesDTO { Title = "New", Active = true, CampaingSchedules = [new() { TemplateId = "t", FrequencyDays = 7 }], CampaingConditions = ConditionTests.Conditions("2=norte") };
        await _factory.Call(HttpMethod.Put, $"/api/Campaings/{id}", update);
        await _factory.Call(HttpMethod.Post, $"/api/Campaings/changeStatus/{id}");

        var updated = await _factory.Get<CampaingDTO>($"/api/Campaings/{id}");
        Assert.Equal((false, 7, "norte"), (updated.Active, Assert.Single(updated.CampaingSchedules).FrequencyDays, Assert.Single(updated.CampaingConditions).Value));
    }

    [Fact]
    public async Task TestSendsTheTemplateToTheGivenEmails()
    {
        var campaing = await CreateFull(1);
        await _factory.Call(HttpMethod.Post, "/api/Campaings/test", new TestCampaingDTO { CampaingId = campaing.Id, Emails = ["t1@x.com", "t2@x.com"] });
        // Polls until both test addresses have a successful detail row; no seeded address starts
        // with t.
        Assert.Equal(2, await _factory.Until(c => c.CampaingExecutionDetails.Count(d => d.Email.StartsWith("t") && d.Success), n => n == 2));
    }

    [Fact]
    public async Task SchedulerSendsEachReadyCampaingToItsRecipients()
    {
        // The expected recipients are 1, 2 and 1. Of the two Asuncion clients, only one has a
        // Mail; the data source holds two emails; and of the two Centro employees, only one has an
        // Email.
        var campaings = new[] { await CreateFull(1, "1=asuncion"), await CreateFull(2, dataSourceId: await CreateDataSource()), await CreateFull(3, "3=centro") };
        var inactive = await CreateFull(1, active: false);
        // This campaign is seeded straight into the database with a data source id of -1, which
        // does not exist. The assertions below require the other three to be sent while it is
        // present.
        _factory.Seed<CrmDbContext>("CRM", new Campaing { Id = "0", Title = "Broken", Active = true, CampaingDataOriginId = 2, CampaingDataSourceCABId = -1, CampaingSchedules = [new() { TemplateId = campaings[0].CampaingSchedules[0].TemplateId, StartDate = DateTime.Now.AddDays(-1) }] });
        // Starts the scheduler by hand, then waits below for its effects.
        await _factory.Services.GetServices<IHostedService>().OfType<CampaingScheduleHostedService>().Single().StartAsync(default);

        foreach (var (campaing, recipients) in campaings.Zip([1, 2, 1]))
        {
            var metadata = await _factory.Until(c => c.CampaingExecutionMetadata.Where(m => m.CampaingId == campaing.Id).ToList(), m => m.Count > 0);
            // Each campaign gets one execution, numbered 1, whose Coincidences equals its
            // recipient count.
            Assert.Equal((1, recipients), (Assert.Single(metadata).ExecutionId, metadata[0].Coincidences));
            await _factory.Until(c => c.CampaingExecutionDetails.Count(d => d.CampaingId == campaing.Id), n => n == recipients);
            Assert.Equal(recipients, (await _factory.Get<List<CampaingExecutionDetailDTO>>($"/api/CampaingMetadata/{campaing.Id}/1")).Count(d => d.Success));
        }
        var ids = campaings.Select(c => c.Id).ToList();
        // After sending, each of the three schedules has LastSent set.
        Assert.Equal(3, await _factory.Until(c => c.CampaingSchedules.Count(s => ids.Contains(s.CampaingId) && s.LastSent != null), n => n == 3));
        Assert.Single(await _factory.Get<List<CampaingExecutionMetadataDTO>>($"/api/CampaingMetadata/{ids[0]}"));
        // No execution is recorded for the inactive campaign.
        Assert.Empty(await _factory.Get<List<CampaingExecutionMetadataDTO>>($"/api/CampaingMetadata/{inactive.Id}"));
    }

    /// <summary>
    /// Offsets are in days from now. Row 4 started yesterday, ends tomorrow and was never sent, so
    /// it is ready; rows 1 to 3 are not yet started, already ended or inactive. With LastSent five
    /// days ago, frequency 3 is ready, while 7 is not and 0 is not, so a zero frequency sends only
    /// once.
    /// </summary>
    [Theory]
    [InlineData(true, 1, null, 0, null, false)]
    [InlineData(true, -2, -1, 0, null, false)]
    [InlineData(false, -1, null, 0, null, false)]
    [InlineData(true, -1, 1, 0, null, true)]
    [InlineData(true, -9, null, 0, -5, false)]
    [InlineData(true, -9, null, 3, -5, true)]
    [InlineData(true, -9, null, 7, -5, false)]
    public async Task ReadinessFollowsDatesStatusAndFrequency(bool active, int start, int? end, int frequency, int? lastSent, bool ready)
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<CrmDbContext>();
        var campaing = new Campaing { Title = "R", Active = active };
        // The campaign is inserted through the context rather than the API so that LastSent can be
        // set directly.
        campaing.CampaingSchedules.Add(new CampaingSchedule { TemplateId = "t", StartDate = DateTime.Now.AddDays(start), EndDate = end.HasValue ? DateTime.Now.AddDays(end.Value) : null, FrequencyDays = frequency, LastSent = lastSent.HasValue ? DateTime.Now.AddDays(lastSent.Value) : null });
        context.Campaings.Add(campaing);
        await context.SaveChangesAsync();

        var readyCampaings = await scope.ServiceProvider.GetRequiredService<ICampaingScheduleRepository>().GetReadyToSendCampaings();
        Assert.Equal(ready, readyCampaings.Any(c => c.Id == campaing.Id));
    }
}
