/*
 * Serves the commission article master table over HTTP GET. One action returns every distinct row.
 * The other returns the distinct descriptions for one brand code. Both answer 404 when the query
 * yields nothing and 200 with the list otherwise. Any exception becomes a 500 whose body carries
 * its message, and SQL Server errors are labelled as database errors.
 */
using CRMPelmerel.Infraestructure.Persistence;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace CRMPelmerel.Controllers;

[Route("api/[controller]")]
[ApiController]
public class MaestroArticuloComisionesController : ControllerBase
{
    private AplicationDbContent _context;

    public MaestroArticuloComisionesController(AplicationDbContent context)
    {
        _context = context;
    }

    [HttpGet]
    public async Task<IActionResult> Get()
    {
        try
        {
            // Distinct on the whole entity becomes SQL DISTINCT over every mapped column, so only
            // rows identical in all columns collapse.
            var query = from article in _context.MaestroArticuloComisiones.Distinct()
                        select article;

            var lista = await query.ToListAsync();
            // An empty result gives 404 rather than an empty 200 array.
            if (!lista.Any())
            {
                return NotFound("No se encontraron artículos con descripción válida.");
            }
            return Ok(lista);


        }
        catch (SqlException sqlEx)
        {
            return StatusCode(500, $"Error de base de datos: {sqlEx.Message}");
        }
        catch (Exception ex)
        {
            return StatusCode(500, $"Error interno del servidor: {ex.Message}");
        }
    }

    /// <summary>
    /// Example: GET api/MaestroArticuloComisiones/ABC keeps rows whose Marca equals "ABC".
    /// </summary>
    [HttpGet("{Codigo}")]
    public async Task<IActionResult> Get(string Codigo)
    {
        try
        {
            var query = from article in _context.MaestroArticuloComisiones
                        where article.Marca == Codigo
                        select new { article.Descripcion };

            // Distinct runs after projecting to Descripcion alone, so rows sharing a description
            // appear once, each as an object with a single Descripcion property.
            var lista = await query.Distinct().ToListAsync();
            if (!lista.Any())
            {
                return NotFound("No se encontraron artículos con descripción válida.");
            }
            return Ok(lista);
        }
        catch (SqlException sqlEx)
        {
            return StatusCode(500, $"Error de base de datos: {sqlEx.Message}");
        }
        catch (Exception ex)
        {
            return StatusCode(500, $"Error interno del servidor: {ex.Message}");
        }
    }

}
