/*
 * P/Invoke declarations for the native tacndcsp library: one function adds a named container with
 * signature and exchange key ids, and the other removes a container by name.
 */
using System.Runtime.InteropServices;

namespace TORRELIO.CertificadoDigital.Store
{
	public class TacNdCsp
	{
		[DllImport("tacndcsp", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern bool DCSPAddContainer(string container_name, string sig_key_id, string exc_key_id);

		[DllImport("tacndcsp", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern bool DCSPRemoveContainer(string container_name);
	}
}
