/*
 * Turns any list of objects into downloadable bytes with a content type and a file extension. It
 * produces CSV when the format is exactly "csv"; any other format gives an Excel workbook whose
 * table starts at A1 with a header row.
 */
using ClosedXML.Excel;
using CRMPelmerel.Application.Contracts.Exporter;
using CRMPelmerel.Application.Responses;

namespace CRMPelmerel.Infraestructure.Services;

public class FileExporter : IFileExporter
{
    public ExportResponse Export<T>(IEnumerable<T> rows, string format)
    {
        if (format == "csv")
        {
            var properties = typeof(T).GetProperties();
            // Every value is quoted with inner quotes doubled, and null becomes "" (a client with
            // no Nombre gives "3","",...). Header names stay unquoted, and lines are joined with
            // \n.
            var lines = rows.Select(r => string.Join(",", properties.Select(p => $"\"{p.GetValue(r)?.ToString()?.Replace("\"", "\"\"")}\"")));
            var csv = string.Join("\n", lines.Prepend(string.Join(",", properties.Select(p => p.Name))));
            return new ExportResponse { Content = System.Text.Encoding.UTF8.GetBytes(csv), Type = "text/csv", Extension = "csv" };
        }

        using var workbook = new XLWorkbook();
        workbook.AddWorksheet("Export").Cell(1, 1).InsertTable(rows);
        using var stream = new MemoryStream();
        workbook.SaveAs(stream);
        return new ExportResponse { Content = stream.ToArray(), Type = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", Extension = "xlsx" };
    }
}
