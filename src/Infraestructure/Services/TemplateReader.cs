/*
 * Returns the full text of the file at the given path, read synchronously.
 */
using CRMPelmerel.Application.Contracts.Services;

namespace CRMPelmerel.Infraestructure.Services;

public class TemplateReader : ITemplateReader
{
    public string ReadTemplate(string url)
    {
        return File.ReadAllText(url);
    }
}
