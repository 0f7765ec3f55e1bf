/*
 * Supplies the fixed record tables that this check tree exposes through its overrides: the parent
 * each record id must sit under, the record ids that are accepted, and the set of ids that act as
 * parents. All three tables are static, so every instance shares them. The static constructor
 * fills them once. It builds _parentValues last because it reads the finished _parentDefs. The
 * properties hand out these live dictionaries, and GetInterpreter passes a record id on to
 * NFeInterpreterFactory400.
 */
using System.Collections.Generic;

using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Trees
{
  public class NFeCheckTree400 : AbstractCheckTree
  {
    /// <summary>
    /// Maps each record id string to the numeric id of its parent record, with 0 marking a
    /// top-level record. Keys are strings so suffixed ids such as "1000C" fit. Parent values are
    /// ints, so a suffixed id's parent is written without a suffix.
    /// </summary>
    private static IDictionary<string, int> _parentDefs = new Dictionary<string, int>();
    /// <summary>
    /// Maps each accepted record id to an identical string. It also holds ids such as "0000" and
    /// "0000C" that have no entry in _parentDefs.
    /// </summary>
    private static IDictionary<string, string> _correctLines = new Dictionary<string, string>();

    /// <summary>
    /// Protected so subclasses can read it directly. It is null until the static constructor
    /// replaces it with the set of distinct parent ids.
    /// </summary>
    protected static IDictionary<int, int> _parentValues = null;

    /// <summary>
    /// Runs once, before the type is first used. The field initializers run first, so the
    /// dictionaries already exist when the indexer writes below fill them. An indexer write
    /// replaces an existing key's value instead of throwing, so if a key were set twice the later
    /// value would win.
    /// </summary>
    static NFeCheckTree400()
    {
      // Only "1000" and "2000" have parent 0 among the plain ids. The suffixed ids "1000C",
      // "1100C", "10000C", "11000C", "1000I", "1100I", "10000CI" and "11000CI" further down also
      // have parent 0.
      _parentDefs["1000"] = 0;
      _parentDefs["2000"] = 0;
      // Records under 2000 can nest several levels. For example, 2191 has parent 2190, then 2100,
      // then 2000, then 0.
      _parentDefs["2100"] = 2000;
      _parentDefs["2110"] = 2100;
      _parentDefs["2120"] = 2100;
      _parentDefs["2130"] = 2100;
      _parentDefs["2140"] = 2100;
      _parentDefs["2150"] = 2100;
      _parentDefs["2160"] = 2100;
      _parentDefs["2180"] = 2100;
      _parentDefs["2190"] = 2100;
      _parentDefs["2191"] = 2190;
      _parentDefs["2195"] = 2100;
      _parentDefs["2200"] = 2000;
      _parentDefs["2210"] = 2200;
      _parentDefs["2250"] = 2000;
      _parentDefs["2300"] = 2000;
      _parentDefs["2310"] = 2300;
      _parentDefs["2400"] = 2000;
      _parentDefs["2500"] = 2000;
      _parentDefs["2550"] = 2000;
      // 3000 opens the deepest branch. Trace 3469: its parent is 3468, then 3467, then 3466, then
      // 3000, then 2000. That is five ancestor records before reaching 0.
      _parentDefs["3000"] = 2000;
      _parentDefs["3001"] = 3000;
      // 3002 sits two levels under 3000, through 3001.
      _parentDefs["3002"] = 3001;
      _parentDefs["3005"] = 3000;
      _parentDefs["3007"] = 3005;
      _parentDefs["3008"] = 3000;
      _parentDefs["3010"] = 3000;
      _parentDefs["3020"] = 3000;
      _parentDefs["3030"] = 3000;
      _parentDefs["3040"] = 3000;
      _parentDefs["3041"] = 3040;
      _parentDefs["3042"] = 3040;
      _parentDefs["3043"] = 3040;
      _parentDefs["3050"] = 3000;
      _parentDefs["3090"] = 3000;
      _parentDefs["3100"] = 3000;
      _parentDefs["3101"] = 3000;
      _parentDefs["3103"] = 3000;
      _parentDefs["3105"] = 3000;
      _parentDefs["3106"] = 3000;
      _parentDefs["3110"] = 3000;
      _parentDefs["3113"] = 3000;
      _parentDefs["3116"] = 3000;
      _parentDefs["3118"] = 3000;
      _parentDefs["3120"] = 3000;
      _parentDefs["3121"] = 3000;
      _parentDefs["3123"] = 3000;
      _parentDefs["3126"] = 3000;
      // 3127 and 3128 sit under 3126 rather than directly under 3000.
      _parentDefs["3127"] = 3126;
      _parentDefs["3128"] = 3126;
      _parentDefs["3130"] = 3000;
      _parentDefs["3133"] = 3000;
      _parentDefs["3136"] = 3000;
      _parentDefs["3140"] = 3000;
      _parentDefs["3143"] = 3000;
      _parentDefs["3146"] = 3000;
      _parentDefs["3150"] = 3000;
      _parentDefs["3153"] = 3000;
      // 3154, 3155 and 3156 sit under 3153, which sits under 3000.
      _parentDefs["3154"] = 3153;
      _parentDefs["3155"] = 3153;
      _parentDefs["3156"] = 3153;
      _parentDefs["3160"] = 3000;
      _parentDefs["3180"] = 3000;
      // 3181, 3182 and 3190 sit under 3180.
      _parentDefs["3181"] = 3180;
      _parentDefs["3182"] = 3180;
      _parentDefs["3190"] = 3180;
      _parentDefs["3195"] = 3000;
      _parentDefs["3197"] = 3000;
      _parentDefs["3200"] = 3000;
      _parentDefs["3210"] = 3000;
      _parentDefs["3220"] = 3000;
      _parentDefs["3230"] = 3000;
      _parentDefs["3231"] = 3000;
      _parentDefs["3240"] = 3000;
      _parentDefs["3250"] = 3000;
      _parentDefs["3300"] = 3000;
      _parentDefs["3310"] = 3000;
      _parentDefs["3320"] = 3000;
      _parentDefs["3330"] = 3000;
      _parentDefs["3331"] = 3000;
      _parentDefs["3400"] = 3000;
      _parentDefs["3401"] = 3000;
      _parentDefs["3450"] = 3000;
      _parentDefs["3460"] = 3000;
      // 3462 chains through 3461 and 3460 up to 3000.
      _parentDefs["3461"] = 3460;
      _parentDefs["3462"] = 3461;
      _parentDefs["3466"] = 3000;
      // 3467 has its own children (3468, 3474, 3478, 3480, 3486 and 3487), and 3468, 3474 and 3480
      // have children too. This makes a multi-level subtree under 3466.
      _parentDefs["3467"] = 3466;
      _parentDefs["3468"] = 3467;
      _parentDefs["3469"] = 3468;
      _parentDefs["3470"] = 3468;
      _parentDefs["3471"] = 3468;
      _parentDefs["3474"] = 3467;
      _parentDefs["3475"] = 3474;
      _parentDefs["3476"] = 3474;
      _parentDefs["3477"] = 3474;
      _parentDefs["3478"] = 3467;
      _parentDefs["3480"] = 3467;
      _parentDefs["3481"] = 3480;
      _parentDefs["3482"] = 3480;
      _parentDefs["3483"] = 3480;
      _parentDefs["3484"] = 3480;
      _parentDefs["3486"] = 3467;
      _parentDefs["3487"] = 3467;
      // 3488 is a second subtree under 3466. Its children are 3489 to 3492 and, further down,
      // 3550, 3555, 3560 and 3565, each of which has four children of its own.
      _parentDefs["3488"] = 3466;
      _parentDefs["3489"] = 3488;
      _parentDefs["3490"] = 3488;
      _parentDefs["3491"] = 3488;
      _parentDefs["3492"] = 3488;
      _parentDefs["3493"] = 3466;
      _parentDefs["3494"] = 3466;
      _parentDefs["3495"] = 3466;
      _parentDefs["3496"] = 3466;
      _parentDefs["3497"] = 3496;
      _parentDefs["3498"] = 3496;
      _parentDefs["3499"] = 3466;
      _parentDefs["3500"] = 3000;
      _parentDefs["3501"] = 3000;
      // 3520 is listed after 3501 but its parent is 3466. Entry order has no effect here; only the
      // stored parent value counts.
      _parentDefs["3520"] = 3466;
      _parentDefs["3521"] = 3520;
      _parentDefs["3522"] = 3520;
      _parentDefs["3550"] = 3488;
      _parentDefs["3551"] = 3550;
      _parentDefs["3552"] = 3550;
      _parentDefs["3553"] = 3550;
      _parentDefs["3554"] = 3550;
      _parentDefs["3555"] = 3488;
      _parentDefs["3556"] = 3555;
      _parentDefs["3557"] = 3555;
      _parentDefs["3558"] = 3555;
      _parentDefs["3559"] = 3555;
      _parentDefs["3560"] = 3488;
      _parentDefs["3561"] = 3560;
      _parentDefs["3562"] = 3560;
      _parentDefs["3563"] = 3560;
      _parentDefs["3564"] = 3560;
      _parentDefs["3565"] = 3488;
      _parentDefs["3566"] = 3565;
      _parentDefs["3567"] = 3565;
      _parentDefs["3568"] = 3565;
      _parentDefs["3569"] = 3565;
      _parentDefs["3600"] = 3000;
      _parentDefs["3700"] = 3000;
      _parentDefs["3710"] = 3000;
      _parentDefs["3750"] = 3000;
      _parentDefs["3800"] = 3000;
      // 3990 follows the 3000 block but hangs directly under 2000, not under 3000.
      _parentDefs["3990"] = 2000;
      _parentDefs["4000"] = 2000;
      _parentDefs["4100"] = 4000;
      _parentDefs["4200"] = 4000;
      _parentDefs["4300"] = 2000;
      _parentDefs["4350"] = 2000;
      // 4365 and 4370 sit under 4360, which sits under 4350.
      _parentDefs["4360"] = 4350;
      _parentDefs["4365"] = 4360;
      _parentDefs["4370"] = 4360;
      _parentDefs["4380"] = 4350;
      _parentDefs["4390"] = 4350;
      _parentDefs["4395"] = 4350;
      _parentDefs["4397"] = 4350;
      _parentDefs["4400"] = 2000;
      _parentDefs["5000"] = 2000;
      // 5100 to 5700 sit under 5000, and 5710 goes one level further under 5700.
      _parentDefs["5100"] = 5000;
      _parentDefs["5200"] = 5000;
      _parentDefs["5300"] = 5000;
      _parentDefs["5400"] = 5000;
      _parentDefs["5500"] = 5000;
      _parentDefs["5600"] = 5000;
      _parentDefs["5700"] = 5000;
      _parentDefs["5710"] = 5700;
      _parentDefs["6000"] = 2000;
      _parentDefs["6100"] = 6000;
      _parentDefs["6500"] = 2000;
      _parentDefs["6510"] = 6500;
      _parentDefs["6550"] = 6500;
      _parentDefs["6600"] = 2000;
      _parentDefs["6700"] = 2000;
      _parentDefs["7000"] = 2000;
      _parentDefs["7100"] = 7000;
      _parentDefs["7200"] = 7000;
      _parentDefs["7300"] = 7000;
      _parentDefs["8000"] = 2000;
      _parentDefs["9000"] = 2000;
      _parentDefs["9500"] = 2000;
      // 9510 and 9520 sit under 9500.
      _parentDefs["9510"] = 9500;
      _parentDefs["9520"] = 9500;
      _parentDefs["9800"] = 2000;
      _parentDefs["9910"] = 2000;
      _parentDefs["9920"] = 2000;
      // In the 10000 block most children point straight at 10000. The exceptions are 10101 and
      // 10110, which sit under 10100.
      _parentDefs["10000"] = 2000;
      _parentDefs["10100"] = 10000;
      _parentDefs["10101"] = 10100;
      _parentDefs["10110"] = 10100;
      _parentDefs["10150"] = 10000;
      _parentDefs["10160"] = 10000;
      _parentDefs["10200"] = 10000;
      _parentDefs["10210"] = 10000;
      _parentDefs["10240"] = 10000;
      _parentDefs["10250"] = 10000;
      _parentDefs["10260"] = 10000;
      _parentDefs["10270"] = 10000;
      _parentDefs["10271"] = 10000;
      _parentDefs["10280"] = 10000;
      _parentDefs["10290"] = 10000;
      _parentDefs["10295"] = 10000;
      _parentDefs["10300"] = 2000;
      _parentDefs["20000"] = 2000;
      _parentDefs["20100"] = 20000;
      // 20160 is written before 20150. The order doesn't matter because each key is set
      // independently.
      _parentDefs["20160"] = 20000;
      _parentDefs["20150"] = 20000;
      _parentDefs["20170"] = 20000;
      _parentDefs["20200"] = 20000;
      _parentDefs["20300"] = 20000;
      _parentDefs["21000"] = 2000;
      _parentDefs["21100"] = 21000;
      _parentDefs["21150"] = 21000;
      _parentDefs["21200"] = 21000;
      _parentDefs["27000"] = 2000;
      _parentDefs["27100"] = 27000;
      _parentDefs["27200"] = 27000;
      _parentDefs["27210"] = 27000;
      _parentDefs["27220"] = 27000;
      _parentDefs["27230"] = 27000;
      _parentDefs["27240"] = 27000;
      _parentDefs["27250"] = 27000;
      _parentDefs["27260"] = 27000;
      _parentDefs["30000"] = 2000;
      _parentDefs["30100"] = 30000;
      // Suffixed ids start here. "10100C" stores parent 10000, the same int as the plain "10100";
      // the suffix is not carried into the parent value.
      _parentDefs["1000C"] = 0;
      _parentDefs["1100C"] = 0;
      _parentDefs["10000C"] = 0;
      _parentDefs["10100C"] = 10000;
      _parentDefs["10101C"] = 10000;
      _parentDefs["10150C"] = 10000;
      _parentDefs["11000C"] = 0;
      _parentDefs["1000I"] = 0;
      _parentDefs["1100I"] = 0;
      _parentDefs["10000CI"] = 0;
      _parentDefs["10100CI"] = 10000;
      _parentDefs["10150CI"] = 10000;
      _parentDefs["11000CI"] = 0;
      // The BOL ids repeat the 20000 block with parent values 2000 and 20000. They add 20101BOL to
      // 20103BOL, which have no plain counterpart in this table.
      _parentDefs["20000BOL"] = 2000;
      _parentDefs["20100BOL"] = 20000;
      _parentDefs["20101BOL"] = 20000;
      _parentDefs["20102BOL"] = 20000;
      _parentDefs["20103BOL"] = 20000;
      _parentDefs["20160BOL"] = 20000;
      _parentDefs["20150BOL"] = 20000;
      _parentDefs["20170BOL"] = 20000;
      _parentDefs["20200BOL"] = 20000;
      _parentDefs["20300BOL"] = 20000;

      // Every entry maps an id to an identical string, so this table serves as the list of
      // accepted ids. It starts with "0000", which has no entry in _parentDefs.
      _correctLines["0000"] = "0000";
      _correctLines["1000"] = "1000";
      _correctLines["2000"] = "2000";
      _correctLines["2100"] = "2100";
      _correctLines["2110"] = "2110";
      _correctLines["2120"] = "2120";
      _correctLines["2130"] = "2130";
      _correctLines["2140"] = "2140";
      _correctLines["2150"] = "2150";
      _correctLines["2160"] = "2160";
      _correctLines["2180"] = "2180";
      _correctLines["2190"] = "2190";
      _correctLines["2191"] = "2191";
      _correctLines["2195"] = "2195";
      _correctLines["2200"] = "2200";
      _correctLines["2210"] = "2210";
      _correctLines["2250"] = "2250";
      _correctLines["2300"] = "2300";
      _correctLines["2310"] = "2310";
      _correctLines["2400"] = "2400";
      _correctLines["2500"] = "2500";
      _correctLines["2550"] = "2550";
      _correctLines["3000"] = "3000";
      _correctLines["3001"] = "3001";
      _correctLines["3002"] = "3002";
      _correctLines["3005"] = "3005";
      _correctLines["3007"] = "3007";
      _correctLines["3008"] = "3008";
      _correctLines["3010"] = "3010";
      _correctLines["3020"] = "3020";
      _correctLines["3030"] = "3030";
      _correctLines["3040"] = "3040";
      _correctLines["3041"] = "3041";
      _correctLines["3042"] = "3042";
      _correctLines["3043"] = "3043";
      _correctLines["3050"] = "3050";
      _correctLines["3090"] = "3090";
      _correctLines["3100"] = "3100";
      _correctLines["3101"] = "3101";
      _correctLines["3103"] = "3103";
      _correctLines["3105"] = "3105";
      _correctLines["3106"] = "3106";
      _correctLines["3110"] = "3110";
      _correctLines["3113"] = "3113";
      _correctLines["3116"] = "3116";
      _correctLines["3118"] = "3118";
      _correctLines["3120"] = "3120";
      _correctLines["3121"] = "3121";
      _correctLines["3123"] = "3123";
      _correctLines["3126"] = "3126";
      _correctLines["3127"] = "3127";
      _correctLines["3128"] = "3128";
      _correctLines["3130"] = "3130";
      _correctLines["3133"] = "3133";
      _correctLines["3136"] = "3136";
      _correctLines["3140"] = "3140";
      _correctLines["3143"] = "3143";
      _correctLines["3146"] = "3146";
      _correctLines["3150"] = "3150";
      _correctLines["3153"] = "3153";
      _correctLines["3154"] = "3154";
      _correctLines["3155"] = "3155";
      _correctLines["3156"] = "3156";
      _correctLines["3160"] = "3160";
      _correctLines["3180"] = "3180";
      _correctLines["3181"] = "3181";
      _correctLines["3182"] = "3182";
      _correctLines["3190"] = "3190";
      _correctLines["3195"] = "3195";
      _correctLines["3197"] = "3197";
      _correctLines["3200"] = "3200";
      _correctLines["3210"] = "3210";
      _correctLines["3220"] = "3220";
      _correctLines["3230"] = "3230";
      _correctLines["3231"] = "3231";
      _correctLines["3240"] = "3240";
      _correctLines["3250"] = "3250";
      _correctLines["3300"] = "3300";
      _correctLines["3310"] = "3310";
      _correctLines["3320"] = "3320";
      _correctLines["3330"] = "3330";
      _correctLines["3331"] = "3331";
      _correctLines["3400"] = "3400";
      _correctLines["3401"] = "3401";
      _correctLines["3450"] = "3450";
      _correctLines["3460"] = "3460";
      _correctLines["3461"] = "3461";
      _correctLines["3462"] = "3462";
      _correctLines["3466"] = "3466";
      _correctLines["3467"] = "3467";
      _correctLines["3468"] = "3468";
      _correctLines["3469"] = "3469";
      _correctLines["3470"] = "3470";
      _correctLines["3471"] = "3471";
      _correctLines["3474"] = "3474";
      _correctLines["3475"] = "3475";
      _correctLines["3476"] = "3476";
      _correctLines["3477"] = "3477";
      _correctLines["3478"] = "3478";
      _correctLines["3480"] = "3480";
      _correctLines["3481"] = "3481";
      _correctLines["3482"] = "3482";
      _correctLines["3483"] = "3483";
      _correctLines["3484"] = "3484";
      _correctLines["3486"] = "3486";
      _correctLines["3487"] = "3487";
      _correctLines["3488"] = "3488";
      _correctLines["3489"] = "3489";
      _correctLines["3490"] = "3490";
      _correctLines["3491"] = "3491";
      _correctLines["3492"] = "3492";
      _correctLines["3493"] = "3493";
      _correctLines["3494"] = "3494";
      _correctLines["3495"] = "3495";
      _correctLines["3496"] = "3496";
      _correctLines["3497"] = "3497";
      _correctLines["3498"] = "3498";
      _correctLines["3499"] = "3499";
      _correctLines["3500"] = "3500";
      _correctLines["3501"] = "3501";
      _correctLines["3520"] = "3520";
      _correctLines["3521"] = "3521";
      _correctLines["3522"] = "3522";
      _correctLines["3550"] = "3550";
      _correctLines["3551"] = "3551";
      _correctLines["3552"] = "3552";
      _correctLines["3553"] = "3553";
      _correctLines["3554"] = "3554";
      _correctLines["3555"] = "3555";
      _correctLines["3556"] = "3556";
      _correctLines["3557"] = "3557";
      _correctLines["3558"] = "3558";
      _correctLines["3559"] = "3559";
      _correctLines["3560"] = "3560";
      _correctLines["3561"] = "3561";
      _correctLines["3562"] = "3562";
      _correctLines["3563"] = "3563";
      _correctLines["3564"] = "3564";
      _correctLines["3565"] = "3565";
      _correctLines["3566"] = "3566";
      _correctLines["3567"] = "3567";
      _correctLines["3568"] = "3568";
      _correctLines["3569"] = "3569";
      _correctLines["3600"] = "3600";
      _correctLines["3700"] = "3700";
      _correctLines["3710"] = "3710";
      _correctLines["3750"] = "3750";
      _correctLines["3800"] = "3800";
      _correctLines["3990"] = "3990";
      _correctLines["4000"] = "4000";
      _correctLines["4100"] = "4100";
      _correctLines["4200"] = "4200";
      _correctLines["4300"] = "4300";
      _correctLines["4350"] = "4350";
      _correctLines["4360"] = "4360";
      _correctLines["4365"] = "4365";
      _correctLines["4370"] = "4370";
      _correctLines["4380"] = "4380";
      _correctLines["4390"] = "4390";
      _correctLines["4395"] = "4395";
      _correctLines["4397"] = "4397";
      _correctLines["4400"] = "4400";
      _correctLines["5000"] = "5000";
      _correctLines["5100"] = "5100";
      _correctLines["5200"] = "5200";
      _correctLines["5300"] = "5300";
      _correctLines["5400"] = "5400";
      _correctLines["5500"] = "5500";
      _correctLines["5600"] = "5600";
      _correctLines["5700"] = "5700";
      _correctLines["5710"] = "5710";
      _correctLines["6000"] = "6000";
      _correctLines["6100"] = "6100";
      _correctLines["6500"] = "6500";
      _correctLines["6510"] = "6510";
      _correctLines["6550"] = "6550";
      _correctLines["6600"] = "6600";
      _correctLines["6700"] = "6700";
      _correctLines["7000"] = "7000";
      _correctLines["7100"] = "7100";
      _correctLines["7200"] = "7200";
      _correctLines["7300"] = "7300";
      _correctLines["8000"] = "8000";
      _correctLines["9000"] = "9000";
      _correctLines["9500"] = "9500";
      _correctLines["9510"] = "9510";
      _correctLines["9520"] = "9520";
      _correctLines["9800"] = "9800";
      _correctLines["9910"] = "9910";
      _correctLines["9920"] = "9920";
      _correctLines["10000"] = "10000";
      _correctLines["10100"] = "10100";
      _correctLines["10101"] = "10101";
      _correctLines["10110"] = "10110";
      _correctLines["10150"] = "10150";
      _correctLines["10160"] = "10160";
      _correctLines["10200"] = "10200";
      _correctLines["10210"] = "10210";
      _correctLines["10240"] = "10240";
      _correctLines["10250"] = "10250";
      _correctLines["10260"] = "10260";
      _correctLines["10270"] = "10270";
      _correctLines["10271"] = "10271";
      _correctLines["10280"] = "10280";
      _correctLines["10290"] = "10290";
      _correctLines["10295"] = "10295";
      _correctLines["10300"] = "10300";
      _correctLines["20000"] = "20000";
      _correctLines["20100"] = "20100";
      _correctLines["20150"] = "20150";
      _correctLines["20160"] = "20160";
      _correctLines["20170"] = "20170";
      _correctLines["20200"] = "20200";
      _correctLines["20300"] = "20300";
      _correctLines["21000"] = "21000";
      _correctLines["21100"] = "21100";
      _correctLines["21150"] = "21150";
      _correctLines["21200"] = "21200";
      _correctLines["27000"] = "27000";
      _correctLines["27100"] = "27100";
      _correctLines["27200"] = "27200";
      _correctLines["27210"] = "27210";
      _correctLines["27220"] = "27220";
      _correctLines["27230"] = "27230";
      _correctLines["27240"] = "27240";
      _correctLines["27250"] = "27250";
      _correctLines["27260"] = "27260";
      _correctLines["30000"] = "30000";
      _correctLines["30100"] = "30100";
      // "0000C", "0000I" and "0000CI" are accepted here but have no entry in _parentDefs.
      _correctLines["0000C"] = "0000C";
      _correctLines["1000C"] = "1000C";
      _correctLines["1100C"] = "1100C";
      _correctLines["10000C"] = "10000C";
      _correctLines["10100C"] = "10100C";
      _correctLines["10101C"] = "10101C";
      _correctLines["10150C"] = "10150C";
      _correctLines["11000C"] = "11000C";
      _correctLines["0000I"] = "0000I";
      _correctLines["1000I"] = "1000I";
      _correctLines["1100I"] = "1100I";
      _correctLines["0000CI"] = "0000CI";
      _correctLines["10000CI"] = "10000CI";
      _correctLines["10100CI"] = "10100CI";
      _correctLines["10150CI"] = "10150CI";
      _correctLines["11000CI"] = "11000CI";
      _correctLines["20000BOL"] = "20000BOL";
      _correctLines["20100BOL"] = "20100BOL";
      _correctLines["20101BOL"] = "20101BOL";
      _correctLines["20102BOL"] = "20102BOL";
      _correctLines["20103BOL"] = "20103BOL";
      _correctLines["20150BOL"] = "20150BOL";
      _correctLines["20160BOL"] = "20160BOL";
      _correctLines["20170BOL"] = "20170BOL";
      _correctLines["20200BOL"] = "20200BOL";
      _correctLines["20300BOL"] = "20300BOL";

      // Built only after _parentDefs is complete, since it reads that table's values. Building it
      // earlier would miss parents.
      _parentValues = new Dictionary<int, int>();
      // Collects the distinct parent values. For example, "2110", "2120" and "2130" all yield
      // 2100, which is stored once as 2100 mapped to 2100. The 0 of top-level records also ends up
      // in this set.
      foreach (int f in _parentDefs.Values)
      {
        // Skips values already recorded, so each parent appears exactly once, as a key mapped to
        // itself.
        if (!_parentValues.ContainsKey(f))
        {
          _parentValues[f] = f;
        }
      }
    }

    /// <summary>
    /// Hands the record id to NFeInterpreterFactory400.Instance and returns its interpreter
    /// unchanged. What happens for an unknown id depends on that factory.
    /// </summary>
    public override AbstractInterpreter GetInterpreter(string id)
    {
      return NFeInterpreterFactory400.Instance.GetInterpreter(id);
    }

    /// <summary>
    /// Returns the static dictionary itself, not a copy, so any change made through this property
    /// is seen by every instance.
    /// </summary>
    public override IDictionary<string, int> ParentDefs
    {
      get { return _parentDefs; }
    }

    /// <summary>
    /// Also returns the shared static table, so edits through it affect all instances.
    /// </summary>
    public override IDictionary<string, string> CorrectLines
    {
      get { return _correctLines; }
    }

    /// <summary>
    /// Returns the set built in the static constructor. It is never null once the type is
    /// initialized.
    /// </summary>
    public override IDictionary<int, int> ParentValues
    {
      get { return _parentValues; }
    }
  }
}
