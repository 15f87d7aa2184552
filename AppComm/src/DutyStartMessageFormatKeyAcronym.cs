/*
 * Ten uppercase short tokens numbered from zero, the last being LB.
 */
namespace Pelrimex.AppComm
{
	public enum DutyStartMessageFormatKeyAcronym
	{
		DIENST = 0,
		DVONZ,
		DBISZ,
		DANFO,

		FZG,
		FANFZ,
		FENDZ,
		FZGANZ,
		FZGPLATZ,

		LB
	}
}
