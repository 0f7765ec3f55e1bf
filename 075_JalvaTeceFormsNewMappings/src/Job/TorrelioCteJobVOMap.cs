/*
 * Maps the Cte job subclass. It adds nullable flags, an XML configuration column and four
 * references on top of the generic electronic-job base mappings.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Mappings.Job
{
    public class TorrelioCteJobVOMap : TorrelioEletronicJobVOMap<TorrelioCteJobVO>
    {
        public TorrelioCteJobVOMap()
            : base()
        {
            DiscriminatorValue((int)TypeJob.Cte);
            Map(x => x.AutomateNullify).Nullable();
            Map(x => x.AutomateCanInu).Nullable();
            Map(x => x.NotPrintDetVag).Nullable();
            Map(x => x.HideRemDocuments).Nullable();
            Map(x => x.CteFormularyConfigXml).Nullable().Column("CTEFORMULARYXML");
            // Formulary settings and the service connection are loaded with the job rather than
            // lazily. The two email references keep the default fetching.
            References(x => x.CteFormularySettings).Column("FORMULARYSETTINGSID").Not.LazyLoad();
            References(x => x.SVCConnection).Column("SVCCONNECTIONID").Not.LazyLoad();
            References(x => x.EmailAccount).Column("B2BEMAILACCOUNTID");
            References(x => x.EmailBodySubject).Column("B2BBODYSUBJECTID");
        }
    }
}
