using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.Services.Business.TORRELIOLinkComponent
{
	/// <summary>
	/// TORRELIOLinkComponent service interface
	/// </summary>
	public interface INDDLinkComponentService : IBusinessService
	{
		/// <summary>
		/// Get TORRELIOLinkComponent by id
		/// </summary>
		/// <param name="id">link id</param>
		/// <returns>TORRELIOLinkComponentVO</returns>
		TORRELIOLinkComponentVO GetTORRELIOLinkComponent(int id);

		/// <summary>
		/// Check the integrity of the link, or a referencial breaking will happen
		/// if tried to be inserted
		/// </summary>
		/// <param name="link">link to be checked</param>
		void CheckTORRELIOLinkComponent(TORRELIOLinkComponentVO link);
	}
}
