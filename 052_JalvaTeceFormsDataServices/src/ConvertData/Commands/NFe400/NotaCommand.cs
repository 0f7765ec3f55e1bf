/*
 * Converts one nota record into XML by filling a list of child commands tied to the given engine,
 * then running them into a shared StringBuilder. Verify fills the same list with the flag set to
 * true and checks it instead of writing.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.Helpers;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400
{
    public partial class NotaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Created empty in the constructor. FillNotaCommands must populate it before
        /// ExecuteCommands or Verify reads it.
        /// </summary>
        private TransformToXmlCommandList commands;

        public NotaCommand(string data, AbstractTransformToXmlEngine engine) : base(data)
        {
            commands = new TransformToXmlCommandList(engine);
        }

        public void Execute(StringBuilder sb)
        {
            // Passing false selects the fill used for writing output. Verify passes true.
            FillNotaCommands(false);

            commands.ExecuteCommands(sb);
        }

        public override void  Verify()
        {
            FillNotaCommands(true);

            // Hands the filled list to the base class's check.
            Verify(commands);
        }
    }
}
