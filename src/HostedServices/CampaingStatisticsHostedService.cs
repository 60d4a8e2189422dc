/*
 * Records the outcome of each sent mail. A background loop reads MailSendedDTO items from the
 * shared unbounded channel and saves one CampaingExecutionDetail row per item, each in its own DI
 * scope. StartAsync launches the loop without awaiting it and links the loop's token to the host's
 * token. StopAsync cancels that source, then waits until the loop ends or the host's stop deadline
 * passes.
 */
using System.Threading.Channels;
using CRMPelmerel.Application.DTOs;
using CRMPelmerel.Domain.Entities;
using CRMPelmerel.Infraestructure.Persistence;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace CRMPelmerel.HostedServices;

public class CampaingStatisticsHostedService : IHostedService, IDisposable
{
    private readonly Channel<MailSendedDTO> _channel;
    private readonly IServiceProvider _serviceProvider;
    private readonly ILogger<CampaingStatisticsHostedService> _logger;
    private Task? _executingTask;
    private CancellationTokenSource? _cts;

    public CampaingStatisticsHostedService(
        Channel<MailSendedDTO> channel,
        IServiceProvider serviceProvider,
        ILogger<CampaingStatisticsHostedService> logger
    )
    {
        _channel = channel;
        _serviceProvider = serviceProvider;
        _logger = logger;
    }

    public Task StartAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("CampaingStatisticsHostedService is starting.");
        // The linked source lets both StopAsync and Dispose cancel the loop even when the host's
        // token is never cancelled.
        _cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        _executingTask = ExecuteAsync(_cts.Token);

        // If doing async work here, return a task that represents the work, otherwise return Task.CompletedTask.
        return _executingTask.IsCompleted ? _executingTask : Task.CompletedTask;
    }

    private async Task ExecuteAsync(CancellationToken cancellationToken)
    {
        try
        {
            // WaitToReadAsync returns false once the channel is completed, which ends the loop.
            // TryRead is still checked because a true result from the wait does not reserve an
            // item.
            while (await _channel.Reader.WaitToReadAsync(cancellationToken))
            {
                if (_channel.Reader.TryRead(out var mailSended))
                {
                    await ProcessMailSendedAsync(mailSended, cancellationToken);
                }
            }
        }
        catch (OperationCanceledException)
        {
            // Ignore
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An error occurred while processing the channel.");
        }
    }

    private async Task ProcessMailSendedAsync(MailSendedDTO mailSended, CancellationToken cancellationToken)
    {
        try
        {
            // Each item gets its own scope and context, and the catch below logs and returns. One
            // failed save therefore neither affects later saves nor stops the loop.
            using var scope = _serviceProvider.CreateScope();
            var crmDbContext = scope.ServiceProvider.GetRequiredService<CrmDbContext>();
            // A null Result marks the send as failed and leaves EmailId null. A request without an
            // ExecutionId is stored under execution 1.
            var campaingStatistic = new CampaingExecutionDetail
            {
                EmailId = mailSended.Result?.Id,
                CampaingId = mailSended.Request.CampaingId,
                Success = mailSended.Result != null,
                Email = mailSended.Request.Destination,
                ExecutionId = mailSended.Request.ExecutionId ?? 1,
                ExecutionTime = DateTime.Now
            };

            await crmDbContext.CampaingExecutionDetails.AddAsync(campaingStatistic, cancellationToken);
            await crmDbContext.SaveChangesAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An error occurred while saving the campaign execution detail.");
        }
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("CampaingStatisticsHostedService is stopping.");

        if (_executingTask == null)
        {
            return;
        }

        _cts?.Cancel();

        // The infinite delay completes only when the host's stop token is cancelled. This line
        // therefore waits for the loop to exit or for that deadline, and the next line throws if
        // the deadline is what ended the wait.
        await Task.WhenAny(_executingTask, Task.Delay(Timeout.Infinite, cancellationToken));
        cancellationToken.ThrowIfCancellationRequested();
    }

    public void Dispose()
    {
        _cts?.Cancel();
    }
}
