/*
 * Rewrites service names, event log text and registry key strings so that installs under different
 * domains get distinct names. Each method reads the eFormsDomain app setting on every call. When
 * the setting is blank or contains "alterar" in any letter case, the input is returned unchanged.
 * Otherwise a fixed marker is replaced with the marker plus the domain.
 */
using System;
using System.Configuration;
using Microsoft.Win32;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Domain;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using System.Security;
using JalvaTec.eForms.New.Core.Util.ValueObject;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Domain
{
    public class DomainServiceImpl : IDomainService
    {
        public string VirtualPath = string.Empty;
        public string Domain = string.Empty;
        public string VirtualKeyPartial = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        public DomainServiceImpl()
        {

        }

        /// <summary>
        /// Replaces every case-sensitive occurrence of ".eForms". With domain "B", "X.eForms.Svc"
        /// becomes "X.eForms_B.Svc".
        /// </summary>
        public string AddDomainToServiceProcessName(string serviceName)
        {
            string eFormsDomain = ConfigurationManager.AppSettings["eFormsDomain"];
            if (string.IsNullOrWhiteSpace(eFormsDomain) || eFormsDomain.ToLower().Contains("alterar"))
            {
                return serviceName;
            }
            string serviceNameWithDomain = serviceName.Replace(".eForms", string.Format(".eForms_{0}", eFormsDomain));
            return serviceNameWithDomain;
        }

        /// <summary>
        /// Matches "eForms" with no dot, so every occurrence gets the suffix. With domain "B",
        /// "eFormsHost" becomes "eForms_BHost".
        /// </summary>
        public string AddDomainToServiceName(string serviceName)
        {
            string eFormsDomain = ConfigurationManager.AppSettings["eFormsDomain"];
            if (string.IsNullOrWhiteSpace(eFormsDomain) || eFormsDomain.ToLower().Contains("alterar"))
            {
                return serviceName;
            }
            string serviceNameWithDomain = serviceName.Replace("eForms", string.Format("eForms_{0}", eFormsDomain));
            return serviceNameWithDomain;
        }

        /// <summary>
        /// Only " e-Forms" preceded by a space matches, so a name that starts with "e-Forms" is
        /// left as it is.
        /// </summary>
        public string AddDomainToServiceExhibitionName(string serviceName)
        {
            string eFormsDomain = ConfigurationManager.AppSettings["eFormsDomain"];
            if (string.IsNullOrWhiteSpace(eFormsDomain) || eFormsDomain.ToLower().Contains("alterar"))
            {
                return serviceName;
            }
            string serviceNameWithDomain = serviceName.Replace(" e-Forms", string.Format(" e-Forms_{0}", eFormsDomain));
            return serviceNameWithDomain;

        }

        /// <summary>
        /// Unlike the other methods, the domain is joined with a space. For domain "B", " eForms"
        /// becomes " eForms B".
        /// </summary>
        public string AddDomainToEventLog(string eventLogString)
        {
            string eFormsDomain = ConfigurationManager.AppSettings["eFormsDomain"];
            if (string.IsNullOrWhiteSpace(eFormsDomain) || eFormsDomain.ToLower().Contains("alterar"))
            {
                return eventLogString;
            }
            else
                return eventLogString.Replace(" eForms", string.Format(" eForms {0}", eFormsDomain));
        }

        /// <summary>
        /// A backslash is prepended before the domain check, so even an unset domain returns "\"
        /// plus the input. With domain "B", "App eForms" yields "\App eForms_B".
        /// </summary>
        public string AddDomainToVirtualKey(string virtualKeyString)
        {
            string eFormsDomain = ConfigurationManager.AppSettings["eFormsDomain"];
            virtualKeyString = @"\" + virtualKeyString;
            if (string.IsNullOrWhiteSpace(eFormsDomain) || eFormsDomain.ToLower().Contains("alterar"))
            {
                return virtualKeyString;
            }
            else
                return virtualKeyString.Replace(" eForms", string.Format(" eForms_{0}", eFormsDomain));
        }
        private static readonly object _instanceLock = new Object();
    }
}
