using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o inicio dos campos da InfCTeNorm do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormHeaderCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormHeaderCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{

			sb.Append("<infCTeNorm>");
		}
	}

}
