/*
 * Describes one print request tied to a process, connection, log document and document key, with
 * an integration record and a get-only HasIntegration flag.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO
{
    /// <summary>
    /// Receive Print ProcessDTO, as ReceivePrintProcessDTO (015) implements it.
    /// </summary>
    public interface IReceivePrintProcessDTO
    {
        long ProcessID { get; set; }
        long ConnectionID { get; set; }
        string DestAddress { get; set; }
        int Kind { get; set; }
        long LogDocID { get; set; }
        DateTime StartDate { get; set; }
        string FileIntegration { get; set; }
        string DocumentKey { get; set; }
        bool Integrated { get; set; }
        IntegrationVO Integration { get; set; }
        bool HasIntegration { get; }
        /// <summary>
        /// Redeclaring GetHashCode adds no new obligation, since every object already has one.
        /// </summary>
        int GetHashCode();
    }
}
