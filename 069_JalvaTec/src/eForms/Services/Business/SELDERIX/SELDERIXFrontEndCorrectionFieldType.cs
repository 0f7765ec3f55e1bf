/*
 * Character is 1 and the members after it count up, so Email is 5 and 0 names no member.
 */
namespace JalvaTec.eForms.Services.Business.SELDERIX
{
	public enum SELDERIXFrontEndCorrectionFieldType
	{
		Character = 1,
		Number,
		Date,
		Time,
		Email
	}
}
