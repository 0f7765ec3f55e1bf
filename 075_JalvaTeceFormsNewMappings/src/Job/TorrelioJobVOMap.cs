/*
 * Maps every job kind into TBNDDJOB as one table per hierarchy. The KIND column chooses the
 * subclass on load and is written from the subclass's discriminator value on insert.
 * TorrelioEletronicJobVOMap adds the electronic jobs' columns to the same rows, so rows of other
 * kinds never write those columns. Connections, executors, link components and formularies are
 * only referenced, with Cascade.None, so they are never saved or deleted with the job.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Job
{
    /// <summary>
    /// Jobs of every kind share TBNDDJOB; KIND (TypeJob) picks the subclass, so Kind itself is read only.
    /// </summary>
    public class TorrelioJobVOMap : AbstractMap<TorrelioJobVO>
    {
        public TorrelioJobVOMap()
        {
            Table("TBNDDJOB");
            DiscriminateSubClassesOnColumn("KIND");

            Id(x => x.Id).GeneratedBy.Native("TBNDDJOB_SEQ");

            Map(x => x.JobName).Not.Nullable();
            // NHibernate already writes KIND as the discriminator, so a second writable mapping
            // would put the column twice in inserts and updates; ReadOnly keeps this property out
            // of both.
            Map(x => x.Kind).Column("KIND").ReadOnly();
            Map(x => x.JobKey).Nullable();
            // EncodeType is stored as the raw ENCODETYPEID value, not as a reference.
            Map(x => x.EncodeType).Column("ENCODETYPEID").Nullable();
            Map(x => x.ConfigXml).Length(int.MaxValue).Nullable();
            Map(x => x.PowerBIConfig).Length(int.MaxValue).Nullable();
            // Job executors list their jobs by THREADID.
            References(x => x.Executor).Column("THREADID").Cascade.None();
            // Not lazy: the executors read the input folder and the output tree of their jobs after the session that
            // loaded them.
            References(x => x.InputConnection).Column("INPUTCONNECTIONID").Cascade.None().Not.LazyLoad();
            // NDDLINKCOMPONENTID points at a TBNDDLINKCOMPONENT row; with Cascade.None, that
            // component must be saved on its own.
            References(x => x.TorrelioLinkComponent).Column("NDDLINKCOMPONENTID").Cascade.None().Not.LazyLoad();
        }
    }

    /// <summary>
    /// Columns the electronic document jobs (NF-e, CT-e, MDF-e) add to TBNDDJOB.
    /// </summary>
    public abstract class TorrelioEletronicJobVOMap<T> : AbstractSubclassMap<T> where T : TorrelioEletronicJobVO
    {
        /// <summary>
        /// No Table call is made, so these columns live in the TBNDDJOB rows of the electronic
        /// subclasses.
        /// </summary>
        protected TorrelioEletronicJobVOMap()
        {
            Map(x => x.IgnoreKeyChanges).Nullable();
            Map(x => x.ContingencyType).Nullable();
            Map(x => x.SequentialPrint).Nullable();
            Map(x => x.UseOnlyFormsOutput).Nullable();
            // FormatFields keeps the default laziness, unlike Integration below, which is fetched
            // with the job.
            References(x => x.FormatFields).Column("FORMATFIELDSID").Cascade.None();
            // From here on, several long property names map to shorter explicit columns.
            Map(x => x.AutomateContingencyDocumentsGenerationSend).Column("AUTOMATECONTINGDOCGEN").Nullable();
            Map(x => x.AutomateContingencyDocumentsGenerationReturn).Column("AUTOMATECONTINGDOCGENRET").Nullable();
            Map(x => x.ReuseSerieAndDocNumber).Column("REUSESERIENDOC").Nullable();
            Map(x => x.SendTimeOut).Nullable();
            Map(x => x.ValidateDocumentsBeforeSend).Nullable();
            References(x => x.Integration).Column("INTEGRATIONID").Cascade.None().Not.LazyLoad();
            Map(x => x.Grouped).Nullable();
            Map(x => x.FileSize).Nullable();
            Map(x => x.FileIntegration).Nullable();
            Map(x => x.ETimeOut).Nullable();
            Map(x => x.ReturnReceiptTimeout).Nullable();
            Map(x => x.AutomaticFieldsConfigXml).Column("AUTOMATICFIELDS").Length(int.MaxValue).Nullable();
            Map(x => x.SequentialControl).Nullable();
            Map(x => x.PjlHeaderData).Nullable();
            Map(x => x.PjlFooterData).Nullable();
            Map(x => x.BatchSize).Column("LOTSIZE").Nullable();
            // Event executors list their jobs by EVENTEXECUTORID.
            References(x => x.EventExecutor).Column("EVENTEXECUTORID").Cascade.None();
            Map(x => x.JobKeyEvents).Nullable();
            Map(x => x._certName).Column("CERTNAME").Nullable();
            // Inverse means the formulary rows own NDDJOBID, so adding to Formularys and saving
            // the job does not set it.
            HasMany(x => x.Formularys).KeyColumn("NDDJOBID").Inverse().Cascade.None();
            Map(x => x.UseErrorIntegration).Nullable();
            Map(x => x.SendOtherDocsWithPdf).Nullable();
            Map(x => x.SendPdfWithXml).Nullable();
            Map(x => x.VersionDll).Nullable();
            Map(x => x.FileFinalTag).Nullable();
            // Clearable fields are held as a plain id, so nothing is loaded for them.
            Map(x => x.ClearableFieldsIdNullable).Column("CLEARABLEFIELDSID").Nullable();
            Map(x => x.BlockPrintFSDA).Nullable();
            Map(x => x.PrintStatus).Nullable();
            Map(x => x.BlockPrintFSDAAlert).Nullable();
        }
    }
}
