/*
 * Holds one shared factory that maps record-code strings to interpreter objects for NFe400 text
 * lines. Instance creates the factory lazily under a lock, and RegisterAll fills the inherited
 * _interpreters collection with one new interpreter per code. The keys are the same code strings
 * the interpreters compare against ctx.Previous and ctx.Next, so they must match those strings
 * character for character. Codes with a "C", "I" or "CI" suffix are keys of their own, bound to
 * separate interpreter classes.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    public class NFeInterpreterFactory400 : AbstractInterpreterFactory
    {
        /// <summary>
        /// Static, so every thread reading Instance locks on the same object.
        /// </summary>
        private static object lockObj = new object();
        /// <summary>
        /// Stays null until the first read of Instance, then holds the object that every later read
        /// returns.
        /// </summary>
        private static NFeInterpreterFactory400 _instance;
        public static NFeInterpreterFactory400 Instance
        {
            get
            {
                // The null test runs inside the lock, so two threads reading Instance for the
                // first time cannot both build a factory; the price is that every read takes the
                // lock, not only the first.
                lock (lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new NFeInterpreterFactory400();
                    }
                }

                // Returned after the lock is released; nothing in this class assigns _instance
                // again once it is set.
                return _instance;
            }
        }

        /// <summary>
        /// Protected, so code outside this class and its subclasses must use Instance; the body is
        /// empty, so nothing is registered here, and Instance does not call RegisterAll either.
        /// </summary>
        protected NFeInterpreterFactory400()
        {
        }

        /// <summary>
        /// Builds a new object for every key each time it runs, so all interpreters exist up front
        /// even if the input uses only a few codes. One object is stored per key, so state held in
        /// an interpreter, such as the 2000 interpreter's DocumentNumber, lives on that stored
        /// object.
        /// </summary>
        public override void RegisterAll()
        {
            // These first keys follow the order the checks above enforce: "0000", then "1000",
            // then "2000", then "2100", then codes from the 2100 successor list.
            _interpreters["0000"] = new NFe0000Interpreter();
            _interpreters["1000"] = new NFe1000Interpreter();
            // The object stored under "2000" is the one that writes
            // AbstractTransformToXmlEngine.CurrentDocumentNumber each time its Check runs.
            _interpreters["2000"] = new NFe2000Interpreter();
            _interpreters["2100"] = new NFe2100Interpreter();
            // These four share identical previous and next lists, so each may follow itself or any
            // of the others.
            _interpreters["2110"] = new NFe2110Interpreter();
            _interpreters["2120"] = new NFe2120Interpreter();
            _interpreters["2130"] = new NFe2130Interpreter();
            _interpreters["2140"] = new NFe2140Interpreter();
            _interpreters["2150"] = new NFe2150Interpreter();
            _interpreters["2160"] = new NFe2160Interpreter();
            _interpreters["2180"] = new NFe2180Interpreter();
            _interpreters["2190"] = new NFe2190Interpreter();
            // "2191" has an entry although it is not in the successor list used by the 2100 to
            // 2140 checks, so none of those four accepts it as the next code.
            _interpreters["2191"] = new NFe2191Interpreter();
            _interpreters["2195"] = new NFe2195Interpreter();
            _interpreters["2200"] = new NFe2200Interpreter();
            _interpreters["2210"] = new NFe2210Interpreter();
            _interpreters["2250"] = new NFe2250Interpreter();
            _interpreters["2300"] = new NFe2300Interpreter();
            _interpreters["2310"] = new NFe2310Interpreter();
            _interpreters["2400"] = new NFe2400Interpreter();
            _interpreters["2500"] = new NFe2500Interpreter();
            _interpreters["2550"] = new NFe2550Interpreter();

            // From here on, each key is the number in its class name, grouped by leading digits
            // and separated by blank lines only for reading; every assignment is independent of
            // the others.
            _interpreters["3000"] = new NFe3000Interpreter();
            _interpreters["3001"] = new NFe3001Interpreter();
            _interpreters["3002"] = new NFe3002Interpreter();
            _interpreters["3005"] = new NFe3005Interpreter();
            _interpreters["3007"] = new NFe3007Interpreter();
            _interpreters["3008"] = new NFe3008Interpreter();
            _interpreters["3010"] = new NFe3010Interpreter();
            _interpreters["3020"] = new NFe3020Interpreter();
            _interpreters["3030"] = new NFe3030Interpreter();
            _interpreters["3040"] = new NFe3040Interpreter();
            _interpreters["3041"] = new NFe3041Interpreter();
            _interpreters["3042"] = new NFe3042Interpreter();
            _interpreters["3043"] = new NFe3043Interpreter();
            _interpreters["3050"] = new NFe3050Interpreter();
            _interpreters["3090"] = new NFe3090Interpreter();
            _interpreters["3100"] = new NFe3100Interpreter();
            _interpreters["3101"] = new NFe3101Interpreter();
            _interpreters["3103"] = new NFe3103Interpreter();
            _interpreters["3105"] = new NFe3105Interpreter();
            _interpreters["3106"] = new NFe3106Interpreter();
            _interpreters["3110"] = new NFe3110Interpreter();
            _interpreters["3113"] = new NFe3113Interpreter();
            _interpreters["3116"] = new NFe3116Interpreter();
            _interpreters["3118"] = new NFe3118Interpreter();
            _interpreters["3120"] = new NFe3120Interpreter();
            _interpreters["3121"] = new NFe3121Interpreter();
            _interpreters["3123"] = new NFe3123Interpreter();
            _interpreters["3126"] = new NFe3126Interpreter();
            _interpreters["3127"] = new NFe3127Interpreter();
            _interpreters["3128"] = new NFe3128Interpreter();
            _interpreters["3130"] = new NFe3130Interpreter();
            _interpreters["3133"] = new NFe3133Interpreter();
            _interpreters["3136"] = new NFe3136Interpreter();
            _interpreters["3140"] = new NFe3140Interpreter();
            _interpreters["3143"] = new NFe3143Interpreter();
            _interpreters["3146"] = new NFe3146Interpreter();
            _interpreters["3150"] = new NFe3150Interpreter();
            _interpreters["3153"] = new NFe3153Interpreter();
            _interpreters["3154"] = new NFe3154Interpreter();
            _interpreters["3155"] = new NFe3155Interpreter();
            _interpreters["3156"] = new NFe3156Interpreter();
            _interpreters["3160"] = new NFe3160Interpreter();

            // Not every number in a range has a key; for example, 3170 lies between this group and
            // the previous one and is not registered.
            _interpreters["3180"] = new NFe3180Interpreter();
            _interpreters["3181"] = new NFe3181Interpreter();
            _interpreters["3182"] = new NFe3182Interpreter();

            _interpreters["3190"] = new NFe3190Interpreter();
            _interpreters["3195"] = new NFe3195Interpreter();
            _interpreters["3197"] = new NFe3197Interpreter();
            _interpreters["3200"] = new NFe3200Interpreter();
            _interpreters["3210"] = new NFe3210Interpreter();
            _interpreters["3220"] = new NFe3220Interpreter();
            _interpreters["3230"] = new NFe3230Interpreter();
            _interpreters["3231"] = new NFe3231Interpreter();
            _interpreters["3240"] = new NFe3240Interpreter();
            _interpreters["3250"] = new NFe3250Interpreter();
            _interpreters["3300"] = new NFe3300Interpreter();
            _interpreters["3310"] = new NFe3310Interpreter();
            _interpreters["3320"] = new NFe3320Interpreter();
            _interpreters["3330"] = new NFe3330Interpreter();
            _interpreters["3331"] = new NFe3331Interpreter();
            _interpreters["3400"] = new NFe3400Interpreter();
            _interpreters["3401"] = new NFe3401Interpreter();
            _interpreters["3450"] = new NFe3450Interpreter();
            _interpreters["3460"] = new NFe3460Interpreter();
            _interpreters["3461"] = new NFe3461Interpreter();
            _interpreters["3462"] = new NFe3462Interpreter();
            _interpreters["3466"] = new NFe3466Interpreter();
            _interpreters["3467"] = new NFe3467Interpreter();
            _interpreters["3468"] = new NFe3468Interpreter();
            _interpreters["3469"] = new NFe3469Interpreter();
            _interpreters["3470"] = new NFe3470Interpreter();
            _interpreters["3471"] = new NFe3471Interpreter();
            _interpreters["3474"] = new NFe3474Interpreter();
            _interpreters["3475"] = new NFe3475Interpreter();
            _interpreters["3476"] = new NFe3476Interpreter();
            _interpreters["3477"] = new NFe3477Interpreter();
            _interpreters["3478"] = new NFe3478Interpreter();
            _interpreters["3480"] = new NFe3480Interpreter();
            _interpreters["3481"] = new NFe3481Interpreter();
            _interpreters["3482"] = new NFe3482Interpreter();
            _interpreters["3483"] = new NFe3483Interpreter();
            _interpreters["3484"] = new NFe3484Interpreter();
            _interpreters["3486"] = new NFe3486Interpreter();
            _interpreters["3487"] = new NFe3487Interpreter();
            _interpreters["3488"] = new NFe3488Interpreter();
            _interpreters["3489"] = new NFe3489Interpreter();
            _interpreters["3490"] = new NFe3490Interpreter();
            _interpreters["3491"] = new NFe3491Interpreter();
            _interpreters["3492"] = new NFe3492Interpreter();
            _interpreters["3493"] = new NFe3493Interpreter();
            _interpreters["3494"] = new NFe3494Interpreter();
            _interpreters["3495"] = new NFe3495Interpreter();
            _interpreters["3496"] = new NFe3496Interpreter();
            _interpreters["3497"] = new NFe3497Interpreter();
            _interpreters["3498"] = new NFe3498Interpreter();
            _interpreters["3499"] = new NFe3499Interpreter();
            _interpreters["3500"] = new NFe3500Interpreter();
            _interpreters["3501"] = new NFe3501Interpreter();

            // Registration order carries no meaning for lookup by key, since each key is a
            // separate string.
            _interpreters["3520"] = new NFe3520Interpreter();
            _interpreters["3521"] = new NFe3521Interpreter();
            _interpreters["3522"] = new NFe3522Interpreter();

            _interpreters["3550"] = new NFe3550Interpreter();
            _interpreters["3551"] = new NFe3551Interpreter();
            _interpreters["3552"] = new NFe3552Interpreter();
            _interpreters["3553"] = new NFe3553Interpreter();
            _interpreters["3554"] = new NFe3554Interpreter();
            _interpreters["3555"] = new NFe3555Interpreter();
            _interpreters["3556"] = new NFe3556Interpreter();
            _interpreters["3557"] = new NFe3557Interpreter();
            _interpreters["3558"] = new NFe3558Interpreter();
            _interpreters["3559"] = new NFe3559Interpreter();
            _interpreters["3560"] = new NFe3560Interpreter();
            _interpreters["3561"] = new NFe3561Interpreter();
            _interpreters["3562"] = new NFe3562Interpreter();
            _interpreters["3563"] = new NFe3563Interpreter();
            _interpreters["3564"] = new NFe3564Interpreter();
            _interpreters["3565"] = new NFe3565Interpreter();
            _interpreters["3566"] = new NFe3566Interpreter();
            _interpreters["3567"] = new NFe3567Interpreter();
            _interpreters["3568"] = new NFe3568Interpreter();
            _interpreters["3569"] = new NFe3569Interpreter();

            _interpreters["3600"] = new NFe3600Interpreter();
            _interpreters["3700"] = new NFe3700Interpreter();
            _interpreters["3710"] = new NFe3710Interpreter();
            _interpreters["3750"] = new NFe3750Interpreter();
            _interpreters["3800"] = new NFe3800Interpreter();
            _interpreters["3990"] = new NFe3990Interpreter();

            _interpreters["4000"] = new NFe4000Interpreter();
            _interpreters["4100"] = new NFe4100Interpreter();
            _interpreters["4200"] = new NFe4200Interpreter();
            _interpreters["4300"] = new NFe4300Interpreter();
            _interpreters["4350"] = new NFe4350Interpreter();
            _interpreters["4360"] = new NFe4360Interpreter();
            _interpreters["4365"] = new NFe4365Interpreter();
            _interpreters["4370"] = new NFe4370Interpreter();
            _interpreters["4380"] = new NFe4380Interpreter();
            _interpreters["4390"] = new NFe4390Interpreter();
            _interpreters["4395"] = new NFe4395Interpreter();
            _interpreters["4397"] = new NFe4397Interpreter();
            _interpreters["4400"] = new NFe4400Interpreter();

            _interpreters["5000"] = new NFe5000Interpreter();
            _interpreters["5100"] = new NFe5100Interpreter();
            _interpreters["5200"] = new NFe5200Interpreter();
            _interpreters["5300"] = new NFe5300Interpreter();
            _interpreters["5400"] = new NFe5400Interpreter();
            _interpreters["5500"] = new NFe5500Interpreter();
            _interpreters["5600"] = new NFe5600Interpreter();
            _interpreters["5700"] = new NFe5700Interpreter();
            _interpreters["5710"] = new NFe5710Interpreter();

            _interpreters["6000"] = new NFe6000Interpreter();
            _interpreters["6100"] = new NFe6100Interpreter();
            _interpreters["6500"] = new NFe6500Interpreter();
            _interpreters["6510"] = new NFe6510Interpreter();
            _interpreters["6550"] = new NFe6550Interpreter();
            _interpreters["6600"] = new NFe6600Interpreter();
            _interpreters["6700"] = new NFe6700Interpreter();

            _interpreters["7000"] = new NFe7000Interpreter();
            _interpreters["7100"] = new NFe7100Interpreter();
            _interpreters["7200"] = new NFe7200Interpreter();
            _interpreters["7300"] = new NFe7300Interpreter();

            _interpreters["8000"] = new NFe8000Interpreter();

            _interpreters["9000"] = new NFe9000Interpreter();
            _interpreters["9500"] = new NFe9500Interpreter();
            _interpreters["9510"] = new NFe9510Interpreter();
            _interpreters["9520"] = new NFe9520Interpreter();
            _interpreters["9800"] = new NFe9800Interpreter();

            _interpreters["9910"] = new NFe9910Interpreter();
            _interpreters["9920"] = new NFe9920Interpreter();

            // Keys from here on have five digits, so "10000" and "1000" are different strings and
            // different entries.
            _interpreters["10000"] = new NFe10000Interpreter();
            _interpreters["10100"] = new NFe10100Interpreter();
            _interpreters["10101"] = new NFe10101Interpreter();
            _interpreters["10110"] = new NFe10110Interpreter();
            _interpreters["10150"] = new NFe10150Interpreter();
            _interpreters["10160"] = new NFe10160Interpreter();
            _interpreters["10200"] = new NFe10200Interpreter();
            _interpreters["10210"] = new NFe10210Interpreter();
            _interpreters["10240"] = new NFe10240Interpreter();
            _interpreters["10250"] = new NFe10250Interpreter();
            _interpreters["10260"] = new NFe10260Interpreter();
            _interpreters["10270"] = new NFe10270Interpreter();
            _interpreters["10271"] = new NFe10271Interpreter();
            _interpreters["10280"] = new NFe10280Interpreter();
            _interpreters["10290"] = new NFe10290Interpreter();
            _interpreters["10295"] = new NFe10295Interpreter();
            _interpreters["10300"] = new NFe10300Interpreter();

            // The 20000 to 30100 keys continue the same pattern of one new interpreter per code
            // string.
            _interpreters["20000"] = new NFe20000Interpreter();
            _interpreters["20100"] = new NFe20100Interpreter();
            _interpreters["20150"] = new NFe20150Interpreter();
            _interpreters["20160"] = new NFe20160Interpreter();
            _interpreters["20170"] = new NFe20170Interpreter();
            _interpreters["20200"] = new NFe20200Interpreter();
            _interpreters["20300"] = new NFe20300Interpreter();

            _interpreters["21000"] = new NFe21000Interpreter();
            _interpreters["21100"] = new NFe21100Interpreter();
            _interpreters["21150"] = new NFe21150Interpreter();
            _interpreters["21200"] = new NFe21200Interpreter();

            _interpreters["27000"] = new NFe27000Interpreter();
            _interpreters["27100"] = new NFe27100Interpreter();
            _interpreters["27200"] = new NFe27200Interpreter();
            _interpreters["27210"] = new NFe27210Interpreter();
            _interpreters["27220"] = new NFe27220Interpreter();
            _interpreters["27230"] = new NFe27230Interpreter();
            _interpreters["27240"] = new NFe27240Interpreter();
            _interpreters["27250"] = new NFe27250Interpreter();
            _interpreters["27260"] = new NFe27260Interpreter();

            _interpreters["30000"] = new NFe30000Interpreter();
            _interpreters["30100"] = new NFe30100Interpreter();

            // Suffixed keys such as "0000C" are separate strings from "0000", so these entries sit
            // beside the plain-code interpreters registered above without replacing them.
            _interpreters["0000C"] = new NFe0000CancInterpreter();
            _interpreters["1000C"] = new NFe1000CancInterpreter();
            _interpreters["1100C"] = new NFe1100CancInterpreter();
            _interpreters["10000C"] = new NFe10000CancInterpreter();
            _interpreters["10100C"] = new NFe10100CancInterpreter();
            _interpreters["10101C"] = new NFe10101CancInterpreter();
            _interpreters["10150C"] = new NFe10150CancInterpreter();
            _interpreters["11000C"] = new NFe11000CancInterpreter();
            // The "I" keys reuse the code numbers 0000, 1000 and 1100 but bind the Inut
            // interpreter classes.
            _interpreters["0000I"] = new NFe0000InutInterpreter();
            _interpreters["1000I"] = new NFe1000InutInterpreter();
            _interpreters["1100I"] = new NFe1100InutInterpreter();
            // The "CI" keys bind the CanInu classes, again as strings distinct from both the "C"
            // and "I" keys for the same number.
            _interpreters["0000CI"] = new NFe0000CanInuInterpreter();
            _interpreters["10000CI"] = new NFe10000CanInuInterpreter();
            _interpreters["10100CI"] = new NFe10100CanInuInterpreter();
            _interpreters["10101CI"] = new NFe10101CanInuInterpreter();
            _interpreters["10150CI"] = new NFe10150CanInuInterpreter();
            _interpreters["11000CI"] = new NFe11000CanInuInterpreter();
        }
    }
}
