using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o fim  dos campos da InfCteSub do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal / Informações da CTe Substituida.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormInfCteSubFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormInfCteSubFooterCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormInfCteSubFooterCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{			
			// Closes infCteSub, which the header command opens before its key field is read, so
			// the element exists even when that field fails.
			sb.Append("</infCteSub>" );
		}
	}

}
