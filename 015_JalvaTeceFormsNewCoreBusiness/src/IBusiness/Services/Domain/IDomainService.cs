/*
 * Declares five string-to-string methods, one each for service process name, service name, service
 * exhibition name, event log text and virtual key. Unlike the other services here, it does not
 * extend IServiceBase.
 */
using System;
using Microsoft.Win32;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Domain
{
    /// <summary>
    /// Domain Service, as DomainServiceImpl (015) implements it.
    /// </summary>
    public interface IDomainService
    {
        string AddDomainToServiceProcessName(string serviceName);
        string AddDomainToServiceName(string serviceName);
        string AddDomainToServiceExhibitionName(string serviceName);
        string AddDomainToEventLog(string eventLogString);
        string AddDomainToVirtualKey(string virtualKeyString);
    }
}
