/*
 * Exercises the HTML and SMS template endpoints end to end. An HTML template is uploaded as
 * multipart form data, read back through the ITemplateReader service taken from the factory,
 * listed and deleted. An SMS template goes through the create, list and delete routes. Each test
 * deletes twice and expects OK and then NotFound.
 */
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Application.DTOs.Templates;

namespace CRMPelmerel.Tests;

public class TemplateTests
{
    private readonly CrmFactory _factory = new();

    public static async Task<TemplateDTO> Upload(CrmFactory factory)
    {
        // The form fields are named Name and File, and the file part carries the name a.html. The
        // returned DTO supplies the Id and Url that the tests use.
        var form = new MultipartFormDataContent { { new StringContent("Oferta"), "Name" }, { new StringContent("<h1>Hola</h1>"), "File", "a.html" } };
        return (await (await factory.CreateClient().PostAsync("/api/Templates", form)).Content.ReadFromJsonAsync<TemplateDTO>())!;
    }

    [Fact]
    public async Task TemplateIsSavedListedReadAndDeleted()
    {
        var template = await Upload(_factory);
        Assert.Equal("<h1>Hola</h1>", _factory.Services.GetRequiredService<ITemplateReader>().ReadTemplate(template.Url));
        Assert.Equal(template.Url, Assert.Single(await _factory.Get<List<TemplateDTO>>("/api/Templates")).Url);

        Assert.Equal(HttpStatusCode.OK, (await _factory.Call(HttpMethod.Delete, $"/api/Templates/{template.Id}")).StatusCode);
        // A second delete of the same Id must give NotFound, which shows that the first delete
        // removed the template.
        Assert.Equal(HttpStatusCode.NotFound, (await _factory.Call(HttpMethod.Delete, $"/api/Templates/{template.Id}")).StatusCode);
    }

    [Fact]
    public async Task SmsTemplateIsCreatedListedAndDeleted()
    {
        await _factory.Call(HttpMethod.Post, "/api/TemplatesSMS/CreateTemplateSMS", new TemplateCreationSMSControllerDTO { Name = "Promo", Text = "Hola" });
        var template = Assert.Single(await _factory.Get<List<TemplateSMSDTO>>("/api/TemplatesSMS/GetTemplateSMS"));
        Assert.Equal("Hola", template.Text);

        Assert.Equal(HttpStatusCode.OK, (await _factory.Call(HttpMethod.Delete, $"/api/TemplatesSMS/DeleteTemplateSMS/{template.Id}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await _factory.Call(HttpMethod.Delete, $"/api/TemplatesSMS/DeleteTemplateSMS/{template.Id}")).StatusCode);
    }
}
