// Stand-in for the Danan messaging API, for local runs and tests only: it logs each phone it is
// asked to reach in a conversation and answers with the conversation and the phones it reached.
var app = WebApplication.CreateBuilder(args).Build();

app.MapPost("/api/executions", (DananExecution execution, ILogger<DananExecution> logger) =>
{
    foreach (var phone in execution.Phones)
    {
        logger.LogInformation("Conversation {ConversationId}: reaching {Phone}", execution.ConversationId, phone);
    }

    return execution;
});

app.Run();

public record DananExecution(int ConversationId, List<string> Phones);
