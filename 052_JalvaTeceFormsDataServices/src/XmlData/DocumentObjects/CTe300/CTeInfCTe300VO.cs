using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
    /// <summary>
    /// infCte of the 3.00 layout. Its groups and TXT records are those of the 4.00 layout (the
    /// converters read and write the same records for both), so it takes the 4.00 shape.
    /// </summary>
    public class CTeInfCTe300VO : CTeInfCTe400VO
    {
    }
}

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
    using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400;

    // Repeated items of the 3.00 groups, by the names the 3.00 mapper gives them; same shapes as 4.00.
    public class CTeObsCont300VO : CTeObsCont400VO { }
    public class CTeObsFisco300VO : CTeObsFisco400VO { }
    public class CTeComp300VO : CTeComp400VO { }
    public class CTeInfQ300VO : CTeInfQ400VO { }
    public class CTePass300VO : CTePass400VO { }
    public class CTeIdDocAnt300VO : CTeIdDocAnt400VO { }
    public class CTeIdDocAntPap300VO : CTeIdDocAntPap400VO { }
    public class CTeIdDocAntEle300VO : CTeIdDocAntEle400VO { }
}
