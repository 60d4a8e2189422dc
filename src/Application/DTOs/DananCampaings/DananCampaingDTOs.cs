/*
 * Shapes for Danan campaigns. A Danan campaign has a name, points at a Danan conversation by int
 * id, and carries the same condition types that regular campaigns use. The projection request
 * holds only conditions, and the test and execution types carry phone lists.
 */
using CRMPelmerel.Application.DTOs.CampaingConditions;

namespace CRMPelmerel.Application.DTOs.DananCampaings;

public class DananCampaingCreationDTO
{
    public string Name { get; set; }
    public int DananConversationId { get; set; }
    public List<CreateCampaingConditionDTO> Conditions { get; set; }
}

public class DananCampaingDTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int DananConversationId { get; set; }
    public List<CampaingConditionDTO> Conditions { get; set; }
}

public class DananCampaingProjectionRequestDTO
{
    public List<CreateCampaingConditionDTO> Conditions { get; set; }
}

public class DananCampaingTestDTO
{
    public List<string> Phones { get; set; }
}

public class DananExecutionResponseDTO
{
    public int ConversationId { get; set; }
    public List<string> Phones { get; set; }
}
