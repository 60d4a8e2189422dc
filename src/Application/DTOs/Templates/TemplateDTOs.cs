/*
 * Template shapes of two kinds. File templates have a string Id, are stored at a Url and are
 * uploaded through IFormFile. SMS templates have an int Id and inline Text.
 */
namespace CRMPelmerel.Application.DTOs.Templates;

public class TemplateDTO
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Url { get; set; }
}

public class TemplateCreationControllerDTO
{
    public string Name { get; set; }
    public IFormFile File { get; set; }
}

public class TemplateSMSDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Text { get; set; }
}

public class TemplateCreationSMSControllerDTO
{
    public string Name { get; set; }
    public string Text { get; set; }
}
