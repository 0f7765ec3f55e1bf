/*
 * Adds the Cte job columns to the mapping inherited from TorrelioEletronicJobVOMap, so
 * TorrelioCteJobVO rows whose discriminator is 4 load as this type.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using System;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Job
{
    public class TorrelioCteJobVOMap : TorrelioEletronicJobVOMap<TorrelioCteJobVO>
    {
        public TorrelioCteJobVOMap()
        {
            // Every column added below is nullable, so rows with other discriminator values can
            // leave them empty.
            DiscriminatorValue(4);

            Map(x => x.AutomateNullify).Nullable();

            Map(x => x.AutomateCanInu).Nullable();

            Map(x => x.NotPrintDetVag).Nullable();

            Map(x => x.HideRemDocuments).Nullable();

            Map(x => x.CteFormularyConfigXml).Nullable().Column("CTEFORMULARYXML");

            // The IdNullable properties keep related ids as plain values in named columns, so
            // NHibernate never loads or cascades to the related rows.
            Map(x => x.CteFormularySettingsIdNullable).Column("FORMULARYSETTINGSID").Nullable();

            Map(x => x.SVCConnectionIdNullable).Column("SVCCONNECTIONID").Nullable();

            Map(x => x.EmailAccountIdNullable).Column("B2BEMAILACCOUNTID").Nullable();

            Map(x => x.EmailBodySubjectIdNullable).Column("B2BBODYSUBJECTID").Nullable();
        }
    }
}
