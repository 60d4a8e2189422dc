/*
 * Exception that carries the missing key and includes it in its message.
 */
namespace CRMPelmerel.Shared.Exceptions;

public class NotFoundException<T> : Exception
{
    public T Id { get; }

    public NotFoundException(T id) : base($"Entity not found with Id: {id}")
    {
        Id = id;
    }
}
