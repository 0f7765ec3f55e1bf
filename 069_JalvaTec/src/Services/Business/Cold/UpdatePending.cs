/*
 * Pairs a full name with a last-try time, which starts as local DateTime.Now when the object is
 * built.
 */
namespace JalvaTec.Services.Business.Cold
{
    using System;

	public class UpdatePending
	{
        public string FullName = string.Empty;
        public DateTime LastTryProcess = DateTime.Now;
	}
}
