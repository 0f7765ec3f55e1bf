/*
 * Extends the electronic job settings with MDFe printing, event batching and CNPJ/CPF lists, and
 * holds one MDFeSendThread per job object. GetMDFeSendThread creates that thread lazily from the
 * first non-null processor it receives, and UpdateMdfeSendThread can swap or clear it. Both
 * methods take the same static lock. The constructor fills the four formularies and both lists so
 * those members start non-null.
 */
using System.Collections.Generic;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.EventsExecutor;
using log4net;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.Services.Business.ADe;
using JalvaTec.Services.Business.MDFeSend;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.Services.Business.TorrelioJob
{
    public class TorrelioMDFeJobVO : TORRELIOEletronicJobVO
    {
        public string EventsJobKey { get; set; }
        public bool HideRemDocuments { get; set; }

        public bool NotPrintDetVag { get; set; }

        public bool AddRenavamToPlate { get; set; }
        public bool AddValueQRCode { get; set; }
        public bool PrintDAMDFeInPortrait { get; set; }
        public FormularyMDFe PortraitFormularyMDFe { get; set; }
        public FormularyMDFe LandscapeFormularyMDFe { get; set; }
        public FormularyMDFe PortraitContingencyFormularyMDFe { get; set; }
        public FormularyMDFe LandscapeContingencyFormularyMDFe { get; set; }
        public int TotalPrint { get; set; }
        public string InitialTag { get; set; }
        public string FinalTag { get; set; }
        public string RawData { get; set; }
        public string RawDataContingency { get; set; }
        public string PjlHeaderMDFe { get; set; }
        public string PjlFooterMDFe { get; set; }
        public JalvaTec.eForms.VO.Printer.PrinterVO Printer { get; set; }
        public JalvaTec.eForms.VO.Printer.PrinterVO PrinterContingency { get; set; }
        /// <summary>
        /// Because this lock is static, every TorrelioMDFeJobVO shares it, so thread lookups and
        /// swaps on different job objects wait for each other even though each object has its own
        /// thread field.
        /// </summary>
        private static object _lockMDFeThread = new object();

        public bool CalculateContingencyDate { get; set; }
        public JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO EventsExecutor { get; set; }
        public int LotSizeEvents { get; set; }
        public int FileSizeEvents { get; set; }
        public int TimeOutEvents { get; set; }

        public bool PrintOriginaryDoc { get; set; }
        public bool ConstrastCNPJCPFSerieNumberDoc { get; set; }

        public int B2BBodySubjectId { get; set; }
        public int B2BCancBodySubjectId { get; set; }

        public int ConnectionOfflineTime { get; set; }

        /// <summary>
        /// CNPJs is a separate list from the inherited DFeCNPJs, so filling one leaves the other
        /// unchanged.
        /// </summary>
        public List<string> CNPJs { get; set; }
        public List<string> CPFs { get; set; }

        public bool WaitPendingCancOrCloseEvents { get; set; }
        public bool WaitCancOrCloseEvents { get; set; }


        /// <summary>
        /// Determina se no início da integração o usuario deve ser criado caso o veiculo informado seja próprio
        /// </summary>
        public bool CreateUserForVeicProp { get; set; }

        public string InfAdicInfCplLineBreakerCharacters { get; set; }

        public int InfAdicPrintBreaker
        {
            get; set;
        }

        public int InfAdicPrintBreakerLandscape
        {
            get; set;
        }

        public TorrelioMDFeJobVO()
        {
            // The base constructor has already run, so ETimeOut, FileSize and the other inherited
            // defaults are in place. These event values use the same 30 and 500, with a lot size
            // of 1.
            this.TimeOutEvents = 30;
            this.FileSizeEvents = 500;
            this.LotSizeEvents = 1;
            PjlFooterMDFe = eForms.VO.Util.InitField.iTextOpt;
            PjlHeaderMDFe = eForms.VO.Util.InitField.iTextOpt;
            RawDataContingency = eForms.VO.Util.InitField.iTextOpt;
            RawData = eForms.VO.Util.InitField.iTextOpt;
            FinalTag = eForms.VO.Util.InitField.iTextOpt;
            InitialTag = eForms.VO.Util.InitField.iTextOpt;
            TotalPrint = eForms.VO.Util.InitField.iNumberOpt;
            this.PortraitContingencyFormularyMDFe = new FormularyMDFe();
            this.PortraitFormularyMDFe = new FormularyMDFe();
            this.LandscapeContingencyFormularyMDFe = new FormularyMDFe();
            this.LandscapeFormularyMDFe = new FormularyMDFe();
            this.EventsJobKey = eForms.VO.Util.InitField.iTextOpt;
            this.B2BBodySubjectId = eForms.VO.Util.InitField.iNumberOpt;
            this.B2BCancBodySubjectId = eForms.VO.Util.InitField.iNumberOpt;
            CNPJs = new List<string>();
            CPFs = new List<string>();

            this.SyncParalelism = 10;
        }

        public MDFeSendThread GetMDFeSendThread(MDFeProcessorVO mdfeProcessor)
        {
            lock (_lockMDFeThread)
            {
                // Returns null only when there is neither an existing thread nor a processor to
                // build one. A null processor still gets back a thread that already exists.
                if (mdfeProcessor == null && _MDFeSendThread == null)
                    return null;

                // The processor is used only when the thread is first created. If a call with
                // processor A built the thread, a later call with processor B gets that same
                // thread and B is ignored.
                if (_MDFeSendThread == null)
                    this._MDFeSendThread = new MDFeSendThread(mdfeProcessor);
            }

            return _MDFeSendThread;
        }

        public void UpdateMdfeSendThread(MDFeSendThread sendThread)
        {
            lock (_lockMDFeThread)
            {
                // Any value is accepted, including null. After null is passed, the next
                // GetMDFeSendThread call with a processor builds a fresh thread.
                this._MDFeSendThread = sendThread;
            }
        }

        MDFeSendThread _MDFeSendThread;

    }
}
