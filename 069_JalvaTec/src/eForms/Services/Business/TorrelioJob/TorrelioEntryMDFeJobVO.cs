/*
 * Settings for an MDF-e entry job: an MDF-e XML configuration, which the constructor creates, plus
 * portrait and landscape forms and cold, MDF-e and executor connections, which start null.
 * XMLConfig here is an XMLEntryMdfeConfigVO, which does not derive from XMLEntryConfigVO.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.OutputConnection;

namespace JalvaTec.eForms.Services.Business.TorrelioJob
{
    public class TorrelioEntryMDFeJobVO : TorrelioEntryJobVO
    {
        public TorrelioEntryMDFeJobVO ()
        {
            XMLConfig = new XMLEntryMdfeConfigVO();
        }

        public XMLEntryMdfeConfigVO XMLConfig { get; set; }
        public FormularyMDFe FormularyMDFe { get; set; }
        public FormularyMDFe LandscapeFormularyMDFe { get; set; }
        /// <summary>
        /// This hides the EntryExecutor declared on TorrelioEntryJobVO. A base-typed reference
        /// reads the other property.
        /// </summary>
        public EntryExecutorVO EntryExecutor { get; set; }
        public ColdConnectionVO ColdConnection { get; set; }
        public MdfeConnectionVO MDFeDfeConnection { get; set; }
      }

}
