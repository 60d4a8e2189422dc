using System;
using System.Threading;
using Microsoft.Extensions.Hosting;
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Domain.EntitiesSync;

namespace CRMPelmerel.HostedServices;

public class CacheRefreshHostedService : IHostedService, IDisposable
{
    private readonly IClientsProviderService _clientsProviderService;
    private readonly IEmpleadosProviderService _empleadosProviderService;
    private Timer? _timer;

    public CacheRefreshHostedService(
        IClientsProviderService clientsProviderService,
        IEmpleadosProviderService empleadosProviderService)
    {
        _clientsProviderService = clientsProviderService;
        _empleadosProviderService = empleadosProviderService;
    }

    public void Dispose()
    {
        _timer?.Dispose();
    }

    public Task StartAsync(CancellationToken cancellationToken)
    {
        _timer = new Timer(
            RefreshCache,
            null, 
            TimeSpan.Zero,
            TimeSpan.FromHours(4));
        return Task.CompletedTask;
    }

    private async void RefreshCache(object? state)
    {
        try
        {
            await _empleadosProviderService.RefreshCache(true);
            await _clientsProviderService.RefreshCache(true);
        }
        catch (Exception)
        {
        }
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        _timer?.Change(Timeout.Infinite, 0);
        return Task.CompletedTask;
    }
}
