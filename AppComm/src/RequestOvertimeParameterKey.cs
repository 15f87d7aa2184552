/*
 * Two parameter keys for an overtime request, numbered from zero.
 */
namespace Pelrimex.AppComm
{
	public enum RequestOvertimeParameterKey
	{
		AbsenceTypeAbbreviation = 0,
		BalanceAccountNumber
	}
}
