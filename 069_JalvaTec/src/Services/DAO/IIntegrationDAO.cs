using System.Collections.Generic;
using System.Data.Common;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Core.DAO;

namespace JalvaTec.Services.DAO
{
  /// <summary>
  /// Interface for the DAO of IntegrationVO.
  /// </summary>
  public interface IIntegrationDAO : IDatabaseDAO
  {
    /// <summary>
    /// Insert an IntegrationVO.
    /// </summary>
    /// <param name="integration">Integration</param>
    long InsertIntegration(AbstractIntegrationVO integration);

    /// <summary>
    /// Update an IntegrationVO.
    /// </summary>
    /// <param name="integration">Integration</param>
    void UpdateIntegration(AbstractIntegrationVO integration);

    /// <summary>
    /// Remove an IntegrationVO.
    /// </summary>
    /// <param name="integration">Integration</param>
    void RemoveIntegration(AbstractIntegrationVO integration);

    /// <summary>
    /// Gets an integration by torrelioEntryJobId.
    /// </summary>
    /// <param name="entryAccountId">The NDEntryJob id.</param>
    AbstractIntegrationVO GetIntegrationByTorrelioEntryJobId(long entryAccountId);

    /// <summary>
    /// Returns the abstract type, so callers must check or cast to reach type-specific members.
    /// </summary>
    AbstractIntegrationVO GetIntegration(long id);

    List<AbstractIntegrationVO> GetIntegrations();

    /// <summary>
    /// Filters by IntegrationType. The parameterless overload above takes no type filter.
    /// </summary>
    List<AbstractIntegrationVO> GetIntegrations(IntegrationType type);
  }
}
