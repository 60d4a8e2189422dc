/*
 * File-based templates are keyed by a Guid string, and Url holds the stored file path. SMS
 * templates keep their text inline, and tags are just an id and a name.
 */
namespace CRMPelmerel.Domain.Entities;

public class Template
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string Name { get; set; }
    public string Url { get; set; }
}

public class TemplateSMS
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Text { get; set; }
}

public class Tag
{
    public int Id { get; set; }
    public string Name { get; set; }
}
