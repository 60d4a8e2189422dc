/*
 * Runs scheduled email campaigns on a timer that fires at startup and then every three minutes.
 * Each tick loads the campaigns that are ready to send. For each campaign it reads the template
 * text and queues one mail request per recipient on the mail channel sender, then stores execution
 * metadata and marks the campaign as sent. A single-slot semaphore makes ticks run one after
 * another, and a new DI scope for each tick supplies the unit of work. A failure in one campaign
 * is logged without stopping the rest.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using CRMPelmerel.Application.Contracts.Persistence;
using CRMPelmerel.Domain.Entities;
using CRMPelmerel.Infraestructure.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using ValijasApi.Application.Adapters.Email;

namespace CRMPelmerel.HostedServices
{
    public class CampaingScheduleHostedService : IHostedService, IDisposable
    {

        private Timer? _timer;
        private readonly ILogger<CampaingScheduleHostedService> _logger;
        private readonly IServiceProvider _serviceProvider;
        private readonly IMailChannelSender _mailChannelSender;
        /// <summary>
        /// With one slot, a tick that arrives while the previous one is still working waits at
        /// WaitAsync instead of running in parallel.
        /// </summary>
        private SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);


        public CampaingScheduleHostedService(
            ILogger<CampaingScheduleHostedService> logger,
            IServiceProvider serviceProvider,
            IMailChannelSender mailChannelSender
        )
        {
            _logger = logger;
            _serviceProvider = serviceProvider;
            _mailChannelSender = mailChannelSender;
        }

        private async void SchedulesCallback(Object? state)
        {

            await _semaphore.WaitAsync();

            try
            {
                // Hosted services are singletons, so scoped services such as the unit of work must
                // come from a scope created per tick and disposed when the callback ends.
                using var scope = _serviceProvider.CreateScope();
                var unitOfWork = scope.ServiceProvider.GetRequiredService<ICampaingScheduleUnitOfWork>();
                var campaings = await unitOfWork.CampaingScheduleService.GetReadyToSendCampaings();

                foreach (var campaing in campaings)
                {
                    // Catching per campaign lets the remaining campaigns in the list still run
                    // after one of them throws.
                    try
                    {
                        await ProcessCampaingExecution(unitOfWork, campaing);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogCritical(ex, ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogCritical(ex, ex.Message);
            }
            finally
            {
                // Release sits in finally, so an exception can never leave the slot taken and
                // block every later tick.
                _semaphore.Release();
            }
        }


        private async Task ProcessCampaingExecution(ICampaingScheduleUnitOfWork unitOfWork, Application.DTOs.Campaings.CampaingDTO campaing)
        {
            // The template comes from the first schedule only. A campaign with no schedules throws
            // here, and the caller's per-campaign catch logs it.
            var template = await unitOfWork.TemplatesRepository.GetTemplateFromScheduleId(campaing.CampaingSchedules.First().Id);
            var executionId = await unitOfWork.CampaingScheduleService.GetExecutionId(campaing.Id);
            // With no template the method returns before sending anything, so no metadata is
            // stored and the last-sent value is not updated.
            if (template == null)
            {
                return;
            }

            var templateText = unitOfWork.TemplateReader.ReadTemplate(template.Url);
            var mails = await GetMailsFromCampaing(unitOfWork.CampaingConditionsService, unitOfWork.DataSourceRepository, campaing);
            foreach (var mail in mails)
            {
                var mailRequest = new MailRequest
                {
                    Body = templateText,
                    Title = campaing.Title,
                    Destination = mail,
                    CampaingId = campaing.Id,
                    ExecutionId = executionId
                };

                await _mailChannelSender.Send(mailRequest);
            }

            // Metadata is written only after every request has been queued. For example, three
            // addresses give three sends and Coincidences 3, while BoundedEmails and SeenEmails
            // start at zero.
            var executionMetadata = new CampaingExecutionMetadata
            {
                CampaingId = campaing.Id,
                ExecutionId = executionId,
                BoundedEmails = 0,
                SeenEmails = 0,
                ExecutionTime = DateTime.Now,
                Coincidences = mails.Count
            };

            await unitOfWork.ExecutionMetadataRepository.AddExecutionMetadata(executionMetadata);
            await unitOfWork.CampaingScheduleService.UpdateLastSent(campaing.Id);
        }

        /// <summary>
        /// Chooses the address source by CampaingDataOriginId: 1 asks the conditions service for
        /// matching clients, 2 reads the detail rows of the linked data source, and 3 asks for
        /// matching employees. Any other value, or origin 2 without a data-source id, returns an
        /// empty list, so nothing is sent and Coincidences is 0.
        /// </summary>
        private static async Task<List<string>> GetMailsFromCampaing(Application.Contracts.Services.ICampaingConditionsService conditionsService, Application.Contracts.Persistence.CRMRepositories.IDataSourceRepository campaingDataSourceRepository, Application.DTOs.Campaings.CampaingDTO campaing)
        {
            var mails = new List<string>();
            if (campaing.CampaingDataOriginId == 1)
            {
                var clients = await conditionsService.GetClientsForCampaing(campaing);
                mails = clients.Select(c => c.Mail).ToList();
            }
            else if (campaing.CampaingDataOriginId == 2)
            {
                if (campaing.CampaingDataSourceCABId != null)
                {
                    var dataSource = await campaingDataSourceRepository.GetFullById(campaing.CampaingDataSourceCABId.Value);
                    mails = dataSource.Details.Select(c => c.Email).ToList();
                }
            }
            else if (campaing.CampaingDataOriginId == 3)
            {
                var employees = await conditionsService.GetEmployeesFromCampaing(campaing);
                mails = employees.Select(c => c.Email).ToList();
            }

            return mails;

        }

        public void Dispose()
        {
            _timer?.Dispose();
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            _timer = new Timer(SchedulesCallback, null, TimeSpan.Zero, TimeSpan.FromMinutes(3));
            return Task.CompletedTask;
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            _timer?.Change(Timeout.Infinite, 0);
            return Task.CompletedTask;

        }

    }
}
