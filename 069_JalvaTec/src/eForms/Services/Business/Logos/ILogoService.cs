/*
 * Declares the contract for logos: save, delete by id, list, fetch by id or name, and check
 * whether a logo can be deleted or its name is already taken.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Logo;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Logos
{
    public interface ILogoService : IBusinessService
    {
        bool SaveLogo(LogoVO logo);
        Boolean DeleteLogo(long id);
        IEnumerable<LogoVO> GetLogos();
        LogoVO GetLogoById(long id);

        LogoVO GetLogoByName(string name);
        bool CanDeleteLogo(long id);
        Boolean ExistsLogoWithSameName(string name);
    }
}
