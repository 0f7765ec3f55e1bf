namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogCBSMonoAdValoremHeaderCommand" />
    /// </summary>
    public class NFeDetImpostogCBSMonoAdValoremHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogCBSMonoAdValoremHeaderCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogCBSMonoAdValoremHeaderCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// The Execute
        /// </summary>
        /// <param name="sb">the sb<see cref="StringBuilder"/></param>
        public void Execute(StringBuilder sb)
        {
            // This command only opens the group and reads no fields. The matching closing tag is
            // never written here, so it has to be appended by whichever command ends the group.
            sb.Append("<gCBSMonoAdValorem>");
        }
    }
}
