/*
 * Empty implementation of IPasswordService, which declares no members.
 */
using ValijasApi.Application.Adapters.UserAdapters;

namespace CRMPelmerel.Infraestructure.Services;

public class PasswordService : IPasswordService
{
}
