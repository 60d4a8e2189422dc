/*
 * Turns a template URL into its text content, synchronously.
 */
namespace CRMPelmerel.Application.Contracts.Services;

public interface ITemplateReader
{
    string ReadTemplate(string url);
}
