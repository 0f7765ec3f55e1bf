/*
 * Declares Pix queue storage: add an item, list the items to process, update one, and fetch one by
 * document key.
 */
using System.Collections.Generic;
using JalvaTec.eForms.VO.Pix;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IPixDAO
    {
        List<PixVO> GetPixToProcess();
        void UpdatePix(PixVO pix);
        void AddPixToProcess(PixVO pix);
        PixVO GetPix(string documentKey);
    }
}
