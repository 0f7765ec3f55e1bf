using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Mappings.Job
{
    /// <summary>
    /// Discriminator values (KIND) of the job subclasses: the numbers of TorrelioJobTypeEnum.
    /// </summary>
    public enum TypeJob
    {
        Form = TorrelioJobTypeEnum.Forms,
        Nfe = TorrelioJobTypeEnum.NFe,
        DPS = TorrelioJobTypeEnum.DPS,
        FPS = TorrelioJobTypeEnum.FPS,
        Cte = TorrelioJobTypeEnum.CTe,
        Filter = TorrelioJobTypeEnum.Filter,
        Entry = TorrelioJobTypeEnum.Entry,
        MDFE = TorrelioJobTypeEnum.MDFe
    }
}
