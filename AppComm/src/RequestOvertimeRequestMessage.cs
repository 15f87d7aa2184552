/*
 * Turns the result of an overtime request into a localized message for the user. Success and
 * internal errors each get their own text. Every other known result code gets a shared "cannot be
 * accepted" heading, a newline and a text for that reason. Two of those cases also fill in values
 * from the result's parameters, and they leave the message null when the parameters or the needed
 * key are missing. Any unknown code throws.
 */
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core.EmployeeRequestWebClient;
using System;

namespace Pelrimex.AppComm
{
    public class RequestOvertimeRequestMessage
    {
        public RequestOvertimeRequestMessage() { }

        public string GetMessage(EmployeeRequestResult employeeRequestResult)
        {
            if (employeeRequestResult == null)
            {
                throw new ArgumentNullException(nameof(employeeRequestResult));
            }

            // Stays null unless a case assigns it, so the two cases that depend on parameters can
            // return null to the caller.
            string message = null;

            string defaultMessage = TextResource.RES_ERROR_YourRequestCannotBeAcceptedForTheFollowingReasons;
            // The newline keeps the heading and the reason on separate lines in each rejection
            // message that reuses this prefix.
            defaultMessage += "\n";

            switch (employeeRequestResult.Result)
            {
                case EmployeeRequestOperationResult.OK:
                    message = TextResource.RES_YourRequestIsAccepted;
                    break;
                case EmployeeRequestOperationResult.InternalError:
                    message = TextResource.RES_ERROR_InternalErrorInformHotline;
                    break;
                case EmployeeRequestOperationResult.PhaseViolation:
                    message = defaultMessage + TextResource.RES_ERROR_YourRequestCannotBeAcceptedDueToAPhaseViolation;
                    break;
                case EmployeeRequestOperationResult.OneDayOnly:
                    message = defaultMessage + TextResource.RES_ERROR_RequestsOfThisTypeMayOnlyApplyByTheDay;
                    break;
                case EmployeeRequestOperationResult.TheNextCalendarWeekOnly:
                    message = defaultMessage + TextResource.RES_ERROR_RequestsOfThisTypeMayOnlyApplyForTheNextCalendarWeek;
                    break;
                case EmployeeRequestOperationResult.SameTypeAlreadyPending:
                    message = defaultMessage + TextResource.RES_ERROR_RequestOfThisTypeIsAlreadyPending;
                    break;
                case EmployeeRequestOperationResult.AlreadyProcessed:
                    message = defaultMessage + TextResource.RES_ERROR_TheRequestHasAlreadyBeenProcessed;
                    break;
                case EmployeeRequestOperationResult.RequestNotFound:
                    message = defaultMessage + TextResource.RES_ERROR_OvertimeRequestNotFound;
                    break;
                case EmployeeRequestOperationResult.NotApplyOnAbsence:
                    // The absence text is built only when Parameters exists and holds the
                    // AbsenceTypeAbbreviation key. The whole dictionary is passed to
                    // SubstituteParameters. Without that key the method returns null instead of a
                    // generic rejection.
                    if (employeeRequestResult.ResultInfo?.Parameters != null)
                    {
                        if (employeeRequestResult.ResultInfo.Parameters.ContainsKey(RequestOvertimeParameterKey.AbsenceTypeAbbreviation.ToString()))
                        {
                            message = defaultMessage + TextResource.RES_ERROR_RequestsOfThisTypeMayNotApplyOnAbsenceX.SubstituteParameters(employeeRequestResult.ResultInfo.Parameters);
                        }
                    }
                    break;
                case EmployeeRequestOperationResult.UpperOrLowerLimitForAccountExceededOrUndercut:
                    if (employeeRequestResult.ResultInfo?.Parameters != null)
                    {
                        // Same rule as the absence case, but the key that must be present is
                        // BalanceAccountNumber.
                        if (employeeRequestResult.ResultInfo.Parameters.ContainsKey(RequestOvertimeParameterKey.BalanceAccountNumber.ToString()))
                        {
                            message = defaultMessage + TextResource.RES_ERROR_UpperOrLowerLimitForAccountExceededOrUndercut.SubstituteParameters(employeeRequestResult.ResultInfo.Parameters);
                        }
                    }
                    break;
                default:
                    // Any result code not handled above ends here, so a code without a case never
                    // comes back as a silent null.
                    throw new System.InvalidOperationException("Unknown employee request registration result code");
            }

            return message;
        }
    }
}
