/*
 * Holds two process-wide flags in static fields, with no locking.
 */
namespace JalvaTec.eForms.Services.Cache.TechnicalManager
{
	public static class TechnicalManagerCacheManager
	{
		public static bool existTables;
		public static bool verifiedOnce;
	}
}
