/*
 * Lists how a Cold request delivers its result, with fixed values 0 to 4.
 */
namespace JalvaTec.eForms.VO.Cold
{
    public enum RequestType
    {
        Download = 0,
        Email = 1,
        CSV = 2,
        Repository = 3,
        Report = 4
    }
}
