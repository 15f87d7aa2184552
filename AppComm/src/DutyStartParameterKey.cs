/*
 * Parameter keys for a duty start, numbered from zero with ReferenceTime first.
 */
namespace Pelrimex.AppComm
{
	public enum DutyStartParameterKey
	{
		ReferenceTime = 0,
		Duty,
		StartTime,
		EndTime,
		RelTime,
		StartPlace,
		FirstDutySpellRelStartTime,
		MinRegistrationTime,
		Number,
		ParkingPlace,
		LogicalVehicleCount
	}
}
