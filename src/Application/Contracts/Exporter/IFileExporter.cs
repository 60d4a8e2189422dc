/*
 * Exports any row sequence to an ExportResponse, with the format chosen by a string.
 */
using CRMPelmerel.Application.Responses;

namespace CRMPelmerel.Application.Contracts.Exporter;

public interface IFileExporter
{
    ExportResponse Export<T>(IEnumerable<T> rows, string format);
}
