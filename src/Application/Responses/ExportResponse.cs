/*
 * Carries an exported file's bytes together with its content type and extension.
 */
namespace CRMPelmerel.Application.Responses;

public class ExportResponse
{
    public byte[] Content { get; set; }
    public string Type { get; set; }
    public string Extension { get; set; }
}
