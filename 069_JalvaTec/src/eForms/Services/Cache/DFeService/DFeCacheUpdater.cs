using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.Services.Business.DFeService.Manager;
using JalvaTec.eForms.VO.DFeService;

namespace JalvaTec.eForms.Services.Cache.DFeService
{
    public static class DFeCacheUpdater
    {
        /// <summary>
        /// Atualiza dados no cache sobre uma instância do serviço de DFe,
        /// caso a instância já exista no cache
        /// </summary>
        /// <param name="dFeInstance"></param>
        public static void UpdateDFeInstance(DFeInstanceVO dFeInstance)
        {
            // Writes only when the instance key already exists, so instances absent from the cache
            // are never added here.
            DFeInstanceVO localInstance = CacheHelper.ReadFromCache<DFeInstanceVO>($"DFeInstance_{dFeInstance.Id}");
            if (localInstance != null) { WriteOnCache(dFeInstance); }
        }
        /// <summary>
        /// Also stores the instance id under the single shared "DFeConfig" key, replacing any
        /// previous id.
        /// </summary>
        private static void WriteOnCache(DFeInstanceVO instance)
        {
            CacheHelper.WriteOnCache($"DFeInstance_{instance.Id}", instance);
            CacheHelper.WriteOnCache($"DFeConfig", instance.Id);
        }
    }
}
