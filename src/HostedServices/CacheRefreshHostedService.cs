/*
 * Refreshes the employee and client provider caches in the background, using a timer that fires as
 * soon as the host starts and then every four hours. Each tick forces both refreshes, employees
 * first, and logs any exception so that it does not escape the timer thread. StopAsync halts
 * further ticks, and Dispose releases the timer.
 */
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
    private readonly ILogger<CacheRefreshHostedService> _logger;
    private Timer? _timer;

    public CacheRefreshHostedService(
        IClientsProviderService clientsProviderService,
        IEmpleadosProviderService empleadosProviderService,
        ILogger<CacheRefreshHostedService> logger)
    {
        _clientsProviderService = clientsProviderService;
        _empleadosProviderService = empleadosProviderService;
        _logger = logger;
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

    /// <summary>
    /// The method is async void because a Timer callback must return void. Because the employee
    /// refresh is awaited first, a failure there skips the client refresh until the next tick.
    /// </summary>
    private async void RefreshCache(object? state)
    {
        try
        {
            await _empleadosProviderService.RefreshCache(true);
            await _clientsProviderService.RefreshCache(true);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        // An infinite due time stops future callbacks but lets a callback that is already running
        // finish.
        _timer?.Change(Timeout.Infinite, 0);
        return Task.CompletedTask;
    }
}
