/*
 * Turns an exception into a message for the user. Login faults map to localized texts by reason,
 * and integer faults map by HTTP status code. Other communication errors get a generic text. Web
 * errors are read from the response body as a login reason, or else from the status description.
 * Anything else uses the exception's own message, and the inner-exception chain can be appended.
 */
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;
using System;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public class ExceptionHandler
    {
        public static string GetErrorMessage(Exception exception, bool appendInnerException = false)
        {
            string msg = null;
            // The typed fault checks must come first because FaultException<T> derives from
            // CommunicationException, which would otherwise match them.
            if (exception is FaultException<EmployeeLoginFailureReason>)
            {
                // An unmapped login reason yields null here, with no fallback.
                msg = GetFailureReasonText(((FaultException<EmployeeLoginFailureReason>)exception).Detail);
            }
            else if (exception is FaultException<int>)
            {
                msg = GetFailureReasonText(((FaultException<int>)exception).Detail);
                if (string.IsNullOrEmpty(msg))
                {
                    msg = exception.Message;
                }
            }
            else if (exception is CommunicationException)
            {
                msg = TextResource.RES_ERROR_TechnicalCommunicationProblemWithServer;
            }
            else if (exception is WebException)
            {
                HttpWebResponse response = ((WebException)exception).Response as HttpWebResponse;
                if (response != null)
                {
                    try
                    {
                        // some service responses are only parsable with a specific deserializer
                        DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(EmployeeLoginFailureReason));
                        // The body is read as a serialized login failure reason; if that fails,
                        // the catch falls back to the status description.
                        EmployeeLoginFailureReason eReason = (EmployeeLoginFailureReason)dataContractSerializer.ReadObject(response.GetResponseStream());
                        msg = GetFailureReasonText(eReason);
                    }
                    catch (Exception)
                    {
                        // others are not
                        msg = GetFailureReasonText(response.StatusDescription);
                        // GetFailureReasonText maps only the description "Unauthorized", so other
                        // descriptions are used as they stand, or the exception message when
                        // empty.
                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = response.StatusDescription;
                        }

                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = exception.Message;
                        }
                    }
                }
                else
                {
                    msg = exception.Message;
                }
            }
            else
            {
                msg = exception.Message;
            }

            // Example: inner messages "A" then "B" add "\nInnerExceptions:\nA\nB\n" to the
            // message.
            if (appendInnerException)
            {
                Exception e = exception.InnerException;
                string innerMessages = null;
                while (e != null)
                {
                    innerMessages += e.Message + "\n";
                    e = e.InnerException;
                }
                if (!string.IsNullOrEmpty(innerMessages))
                {
                    msg += "\nInnerExceptions:\n" + innerMessages;
                }
            }

            return msg;
        }

        /// <summary>
        /// Any reason not listed returns null.
        /// </summary>
        private static string GetFailureReasonText(EmployeeLoginFailureReason reason)
        {
            string msg = null;
            switch (reason)
            {
                case EmployeeLoginFailureReason.UnknownUserOrPassword:
                    msg = TextResource.RES_ERROR_UnknownUserOrPassword;
                    break;
                case EmployeeLoginFailureReason.ExpiredPassword:
                    msg = TextResource.RES_ERROR_ExpiredPassword;
                    break;
                case EmployeeLoginFailureReason.TooManyFailedLogins:
                    msg = TextResource.RES_ERROR_TooManyFailedLogins;
                    break;
                case EmployeeLoginFailureReason.AmbiguousUser:
                    msg = TextResource.RES_ERROR_AmbiguousUser;
                    break;
                case EmployeeLoginFailureReason.DeletedAccount:
                    msg = TextResource.RES_ERROR_DeletedAccount;
                    break;
            }
            return msg;
        }

        private static string GetFailureReasonText(string httpStatusCode)
        {
            string msg = null;
            // An enum's ToString gives its name, so this matches only a status description exactly
            // equal to "Unauthorized".
            if (httpStatusCode == HttpStatusCode.Unauthorized.ToString())
            {
                msg = GetFailureReasonText(EmployeeLoginFailureReason.UnknownUserOrPassword);
            }

            return msg;
        }

        private static string GetFailureReasonText(int httpStatusCodeId)
        {
            string msg = null;
            // GetHashCode on an enum returns its underlying value, so this compares against 400.
            // Codes other than 400 and 403 return null, and the caller then uses the exception
            // message.
            if (httpStatusCodeId == HttpStatusCode.BadRequest.GetHashCode())    // 400
            {
                msg = TextResource.RES_ERROR_AccessForbidden;
            }
            else if (httpStatusCodeId == HttpStatusCode.Forbidden.GetHashCode())    // 403
            {
                msg = TextResource.RES_ERROR_AccessForbidden;
            }

            return msg;
        }
    }
}
