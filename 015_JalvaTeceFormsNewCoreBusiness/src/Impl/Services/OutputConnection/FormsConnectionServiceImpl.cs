/*
 * Looks up and validates Forms output connections. A lookup by print server address starts either
 * from the address itself or from an XML document whose ePrintServerAddress element holds it. The
 * two ExtraDoc methods differ only in which DAO query they end with, the regular one or the HQL
 * one. CheckFormsConnections checks a connection's fields in order and throws a BusinessException
 * on the first rule that is broken.
 */
namespace JalvaTec.eForms.New.Core.Business.Impl.Services.OutputConnection
{
    using System.Collections.Generic;
    using System.Xml.Linq;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
    using JalvaTec.eForms.New.Core.Exceptions;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection;
    using JalvaTec.eForms.New.Core.Services;
    using JalvaTec.eForms.New.Core.Util;

    public class FormsConnectionServiceImpl : ServiceBase<FormConnectionVO>, IFormsConnectionService
    {
        private IFormsConnectionDAO dao;

        public FormsConnectionServiceImpl(IFormsConnectionDAO formsDao)
            : base(formsDao)
        {
            this.dao = formsDao;
        }

        public List<FormConnectionVO> FindAllActiveFormsConnections()
        {
            return this.dao.FindAllActiveFormsConnections();
        }

        public FormConnectionVO FindFormByAddress(string address)
        {
            return this.dao.FindFormByAddress(address);
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: the name, the destination
        /// address, at least one document per batch, and then a batch timeout from 1 to 60 seconds
        /// inclusive. For example, a timeout of 0 or 61 throws, and 60 passes.
        /// </summary>
        public void CheckFormsConnections(FormConnectionVO formConnection)
        {
            if (string.IsNullOrEmpty(formConnection.Name))
            {
                throw new JalvaTec.eForms.VO.BusinessException("Nome da conexão deve estar preenchido");
            }

            if (string.IsNullOrEmpty(formConnection.DestAddress))
            {
                throw new JalvaTec.eForms.VO.BusinessException("Endereço do servidor de impressão destino deve ser informado");
            }

            if (formConnection.MaxDocumentsOnBatch < 1)
            {
                throw new JalvaTec.eForms.VO.BusinessException("O lote Forms não pode ser montado com menos de 1 documento");
            }

            if (formConnection.BatchTimeout < 1 || formConnection.BatchTimeout > 60)
            {
                throw new JalvaTec.eForms.VO.BusinessException("O tempo máximo de espera para envio de lote deve estar entre 1 e 60 segundos");
            }
        }

        public FormConnectionVO GetFormsConnectionByPrintServerAddressInExtraDoc(string xml)
        {
            FormConnectionVO returnFormConnection = null;

            // The XML is parsed only when the element name appears somewhere in the raw text.
            // Otherwise null is returned without any DAO call.
            if (xml.Contains("ePrintServerAddress"))
            {
                XDocument xDoc = XDocument.Parse(xml);

                var address = xDoc.FindElement("ePrintServerAddress").Value;

                // This lookup goes through FindFormByAddress, so any change there also affects
                // this path.
                returnFormConnection = this.FindFormByAddress(address);
            }

            return returnFormConnection;
        }

        /// <summary>
        /// Busca a conexão forms a partir do endereço do servidor de impressão no ExtraDoc
        /// Mas usando o método por HQL
        /// </summary>
        /// <param name="xml">XML a ser procurado</param>
        /// <returns>Conexão Forms correspondente</returns>
        public FormConnectionVO GetFormsConnectionByPrintServerAddressInExtraDocHQL(string xml)
        {
            FormConnectionVO returnFormConnection = null;

            // Follows the same steps as GetFormsConnectionByPrintServerAddressInExtraDoc, but
            // resolves the address through FindFormByAddressHQL.
            if (xml.Contains("ePrintServerAddress"))
            {
                XDocument xDoc = XDocument.Parse(xml);

                var address = xDoc.FindElement("ePrintServerAddress").Value;

                returnFormConnection = this.FindFormByAddressHQL(address);
            }

            return returnFormConnection;
        }

        /// <summary>
        /// Busca conexão Forms pelo endereço do ExtraDoc
        /// Mas usando o método por HQL
        /// </summary>
        /// <param name="address">Endereço encontrado no ExtraDoc</param>
        /// <returns>Conexão Forms com ambiente e código de unidade correspondente</returns>
        public FormConnectionVO FindFormByAddressHQL(string address)
        {
            return this.dao.FindFormByAddressHQL(address);
        }
    }
}
