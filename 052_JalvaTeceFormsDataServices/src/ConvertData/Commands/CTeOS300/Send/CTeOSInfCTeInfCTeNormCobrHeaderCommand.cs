using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o incio dos campos da Cobranca do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal / Cobrança.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormCobrHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormCobrHeaderCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormCobrHeaderCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{
			// Opens cobr with no fields of its own; the invoice command writes inside it and the
			// footer command closes it.
			sb.Append("<cobr>");
		}
	}

}
