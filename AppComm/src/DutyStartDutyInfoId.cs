/*
 * Result codes for starting a duty, with Success as zero.
 */
namespace Pelrimex.AppComm
{
	public enum DutyStartDutyInfoId
	{
		Success = 0,
		AlreadyRunning,
		AlreadyFinished
	}
}
