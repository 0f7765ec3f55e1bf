/*
 * Declares the contract for Pix records: list those to process, add or update one, and fetch one
 * by document key.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Pix;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Pix
{
    public interface IPixService : IBusinessService
    {
        List<PixVO> GetPixToProcess();
        void AddPixToProcess(PixVO pix);
        void UpdatePixToProcess(PixVO pix);
        PixVO GetPix(string documentKey);
    }
}
