/*
 * Tag shape: an int Id with a Name.
 */
namespace CRMPelmerel.Application.DTOs.Tags;

public class TagDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
}
