/*
 * Resolves which output connection a processor's job should use. The job's link component is
 * either a single link or a group of child links, each carrying an OutputConnectionVO. Lookups
 * check the top-level component first, then scan the group's children in order and take the first
 * match. Cold and forms lookups may fetch connections from services through the database access
 * facade. The CTe contingency lookup falls back to ids held in the cached general settings.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class OutputConnectionHelper : IOutputConnectionHelper
    {
        /// <summary>
        /// Service pool that supplies the connection and forms services used by the lookups below.
        /// </summary>
        IServicesPool _pool = null;
        IDatabaseAccessFacade _databaseAccessFacade = null;

        public OutputConnectionVO GetOutputConnection(IProcessorDTO processor, OutputConnectionType type, long connectionId)
        {
            OutputConnectionVO connection = null;

            // A matching top-level connection wins outright, even when connectionId names a
            // different connection.
            if (processor.TorrelioJob.TorrelioLinkComponent.OutputConnection.ConnectionType == type)
                return processor.TorrelioJob.TorrelioLinkComponent.OutputConnection;
            
            if (processor.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO)
            {
                foreach (var childLink in ((TorrelioLinkGroupVO)processor.TorrelioJob.TorrelioLinkComponent).Children)
                {
                    if (childLink.OutputConnection.ConnectionType == type)
                    {
                        // A connectionId of -1 accepts any connection of the type. For example,
                        // children Cold id 3 then Cold id 5 yield id 3 for -1 and id 5 for 5.
                        if (connectionId != -1)
                        {
                            if (childLink.OutputConnection.Id == connectionId)
                            {
                                connection = childLink.OutputConnection;
                                break;
                            }
                        }
                        else
                        {
                            connection = childLink.OutputConnection;
                            break;
                        }
                    }
                }
            }
            else
                connection = processor.TorrelioJob.TorrelioLinkComponent.OutputConnection;

            // Null when the group has no child that matches both the type and the id.
            return connection;
        }

        /// <summary>
        /// Entry jobs give at most one cold connection, loaded by the id in their entry config.
        /// Other jobs give every Cold-typed child of a non-empty link group.
        /// </summary>
        public List<ColdConnectionVO> GetColdConnection(JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioJobVO job)
        {
            if (job is JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEntryJobVO)
            {
                // An id of zero or less means no cold connection is configured, so the method
                // falls through and returns null.
                if(((JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEntryJobVO)job).EntryConfigXml.Fields.NFeColdConnectionID>0)
                {
                    return new List<ColdConnectionVO>() { (ColdConnectionVO)_databaseAccessFacade.InvokeSingleMethod<OutputConnectionVO>(() => _pool.OutputConnectionService.GetById(((JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEntryJobVO)job).EntryConfigXml.Fields.NFeColdConnectionID)) };
                }
            }
            else
            {
                JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent.TorrelioLinkGroupVO torrelio = job.TorrelioLinkComponent as JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent.TorrelioLinkGroupVO;
                if (torrelio != null && torrelio.Children.Count > 0)
                {
                    // The list may be empty when the group has children but none of them is Cold.
                    return torrelio.Children.Where(component => component.OutputConnection.ConnectionType == OutputConnectionType.Cold).Select(component => (ColdConnectionVO)component.OutputConnection).ToList();
                }
            }
            // Reached for entry jobs without a positive id, and for jobs whose component is not a
            // non-empty group.
            return null;
        }

        public FormConnectionVO GetFormsConnection(IProcessor processor)
        {
            FormConnectionVO connection = null;

            if (((processor.ProcessorData.TorrelioJob.TorrelioLinkComponent as JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent.TorrelioLinkGroupVO) != null) && ((JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent.TorrelioLinkGroupVO)processor.ProcessorData.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
            {
                foreach (var childLink in ((JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent.TorrelioLinkGroupVO)processor.ProcessorData.TorrelioJob.TorrelioLinkComponent).Children)
                {
                    switch (childLink.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Form:
                            // A forms connection found through the processor's AddDataXml takes
                            // precedence over the child's own configured one.
                            FormConnectionVO printingConnection = _databaseAccessFacade.InvokeSingleMethod<FormConnectionVO>(() => _pool.FormsConnectionService.GetFormsConnectionByPrintServerAddressInExtraDoc(processor.ProcessorData.AddDataXml));
                            connection = printingConnection != null ? printingConnection : (FormConnectionVO)childLink.OutputConnection;
                            // Returns at the first Form child, so any later Form children are
                            // never considered.
                            return connection;
                    }
                }
            }
            // Without a Form child, the top-level connection is used if it is Form-typed;
            // otherwise the result is null.
            return ((processor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)) ? (FormConnectionVO)processor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection : null;
        }

        public CteConnectionVO GetCTeSVCConnection(int tpEmis, CteConnectionVO jobSVCConnection)
        {
            // A connection already set on the job overrides the contingency settings.
            if (jobSVCConnection != null)
                return jobSVCConnection;

            CteConnectionVO configSVCConnection = null;

            long svcrsConnectionId = GeneralSettingsCache.ContingencyConfig.XmlObject.SVCRSConnectionID;
            long svcspConnectionId = GeneralSettingsCache.ContingencyConfig.XmlObject.SVCSPConnectionID;

            // tpEmis 7 picks the SVCRS id and 8 picks the SVCSP id, each only when positive. Any
            // other tpEmis, or a non-positive id, leaves the result null.
            if (tpEmis == 7 && svcrsConnectionId > 0)
                configSVCConnection = _pool.OutputConnectionService.GetCTeConnectionById(svcrsConnectionId);

            else if (tpEmis == 8 && svcspConnectionId > 0)
                configSVCConnection = _pool.OutputConnectionService.GetCTeConnectionById(svcspConnectionId);

            return configSVCConnection;

        }

    }
}
