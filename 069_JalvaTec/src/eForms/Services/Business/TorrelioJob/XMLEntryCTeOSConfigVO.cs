/*
 * Configuration for CT-e OS entry processing; it adds form ids and names, cold and DF-e connection
 * ids, the taker-only and autXML CNPJ checks, and layout flags to the inherited entry config.
 */
using System;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.eForms.Services.Business.TorrelioJob
{
    public class XMLEntryCTeOSConfigVO : XMLEntryConfigVO, ICloneable
    {
        #region Construtor

        public XMLEntryCTeOSConfigVO()
        {
            CTeColdConnectionID = 0;
            ProcessOnlyIfCnpjIsTaker = false;
            IntegrateCancelEventAsProcCanc = false;
            FormularyType = 1;
            // The DistDFe layout flag starts on, the connection ids start at 0 and FormularyType
            // starts at 1.
            ProcCTeOSDistDFeLayout = true;
        }

        #endregion

        #region Properties

        public int FormularyCTeOSLandscapeID { get; set; }

        public string FormularyCTeOSLandscapeName { get; set; }

        public int FormularyCTeOSID { get; set; }

        public string FormularyCTeOSName { get; set; }

        public int CTeColdConnectionID { get; set; }

        public bool UseFormularyCTe { get; set; }

        public bool DFeConsultNotReceivedDocuments { get; set; }

        public bool ProcessOnlyIfCnpjIsTaker { get; set; }

        public long CTeConnectionDFeID { get; set; }

        #region CNPJ Validation

        public bool ValidateAutXmlCNPJ { get; set; }

        #endregion

        public string CCe { get; set; }

        public short FormularyType { get; set; }

        public bool ProcCTeOSDistDFeLayout { get; set; }

        #endregion

        public object Clone()
        {
            // MemberwiseClone gives a shallow copy: value and string members are duplicated, while
            // any reference-type fields, including inherited ones, stay shared with the original.
            return this.MemberwiseClone();
        }
    }
}
