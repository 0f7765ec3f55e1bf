/*
 * Maps each registered MaskTypeEnum kind to one IMask instance built per manager, and exposes the
 * two cultures that the numeric decimal masks use to choose comma or dot formatting.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using System.Collections.Generic;
using System.Globalization;

namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    public class MaskManager
    {
        /// <summary>
        /// Public, static and mutable, so replacing either field changes the output of both numeric
        /// decimal masks on their next call.
        /// </summary>
        public static CultureInfo pt_BR = new CultureInfo("pt-BR");
        public static CultureInfo en_US = new CultureInfo("en-US");

        private IDictionary<MaskTypeEnum, IMask> masks =
                new Dictionary<MaskTypeEnum, IMask>() ;
            
        public MaskManager()
        {
            masks[MaskTypeEnum.CEP] = new MaskZipCode();
            masks[MaskTypeEnum.CNPJ] = new MaskCnpj();
            masks[MaskTypeEnum.CPF] = new MaskCpf();
            masks[MaskTypeEnum.Date] = new MaskDate();
            masks[MaskTypeEnum.DateTime] = new MaskDateTime();
            masks[MaskTypeEnum.Plate] = new MaskPlate();
            masks[MaskTypeEnum.StateRegistration] = new MaskStateRegistration();
            masks[MaskTypeEnum.TelephoneFax] = new MaskTelephoneFax();
            masks[MaskTypeEnum.None] = new MaskNone();
        }

        public IMask GetFormatClass(MaskTypeEnum kind)
        {
            IMask mask;
            // TryGetValue leaves mask null for a kind not registered in the constructor, so
            // callers get null rather than an exception.
            masks.TryGetValue(kind, out mask);
            return mask;
        }
    }
}
