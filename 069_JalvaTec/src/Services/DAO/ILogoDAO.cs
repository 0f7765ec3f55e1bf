/*
 * Defines the database access operations for logo records: saving and deleting them, listing all
 * of them, looking them up by id or name, and checking name uniqueness and deletability.
 */
using JalvaTec.eForms.VO.Logo;
using System.Collections.Generic;

namespace JalvaTec.Services.DAO
{
    using JalvaTec.Core.DAO;

    internal interface ILogoDAO : IDatabaseDAO
    {
        bool SaveLogo(LogoVO logo);
        bool DeleteLogo(long id);
        IEnumerable<LogoVO> GetLogos();
        LogoVO GetLogoById(long id);
        LogoVO GetLogoByName(string name);
        bool CanDeleteLogo(long id);
        bool ExistsLogoWithSameName(string name);    }

}
