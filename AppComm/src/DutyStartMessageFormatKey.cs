/*
 * Keys for parts of a duty start message, ending with LineBreak.
 */
namespace Pelrimex.AppComm
{
	public enum DutyStartMessageFormatKey
	{
		Duty = 0,
		DutyFrom,
		DutyTo,
		DutyStartLocation,

		Vehicle,
		VehicleStartTime,
		VehicleEndTime,
		VehicleCount,
		VehicleParkingPlace,

		LineBreak
	}
}
