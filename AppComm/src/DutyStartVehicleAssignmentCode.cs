/*
 * Outcome codes of a vehicle assignment at duty start, Ok being zero.
 */
namespace Pelrimex.AppComm
{
	public enum DutyStartVehicleAssignmentCode
	{
		Ok = 0,
		WrongLocation,
		WrongRegistrationTime,
		ErrorOccured
	}
}
