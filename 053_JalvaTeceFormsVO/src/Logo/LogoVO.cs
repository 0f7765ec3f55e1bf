/*
 * Holds a logo as an id, a name and its raw bytes, set one property at a time or all at once
 * through the constructor.
 */
using JalvaTec.eForms.VO.PowerBI.Enum;

namespace JalvaTec.eForms.VO.Logo
{
    public class LogoVO
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public byte[] Data { get; set; }

        public LogoVO()
        {
        }

        public LogoVO(long id, string name, byte[] data)
        {
            Id = id;
            Name = name;
            Data = data;
        }
    }
}
