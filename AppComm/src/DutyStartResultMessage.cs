/*
 * Turns the outcome of a duty-start registration into the text shown to the user. GetMessage maps
 * each failure result to a fixed resource string and sends success to GetSuccessfullMessage. That
 * method adds a confirmation line, then picks one of two builders: one fills fixed templates from
 * the duty and vehicle parameter dictionaries, the other follows a comma-separated key list in
 * MessageFormat that GetMessageFormatKeys parses. The class keeps no state between calls, so one
 * instance can be reused for every registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Pelrimex.AppComm.Common;
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;
using Pelrimex.AppComm.Core.DutyWebClient;

namespace Pelrimex.AppComm
{
    public class DutyStartResultMessage
    {
        #region Constructors
        /// <summary>
        /// Klasse DutyStartResultMessage wird instanziiert und zurückgegeben
        /// </summary>
        /// <returns>Klasse DutyStartResultMessage</returns>
        public DutyStartResultMessage()
        {
        }
        #endregion Constructors

        #region Public Members
        /// <summary>
        /// Returns one user-facing string per registration result. A null argument throws
        /// ArgumentNullException, and a result not listed in the switch throws
        /// InvalidOperationException. A new DutyRegistrationResult member therefore needs a case
        /// here, or callers get an exception instead of a message.
        /// </summary>
        public string GetMessage(DutyStartRegistration dutyStartRegistration)
        {
            if(dutyStartRegistration == null)
            {
                throw new ArgumentNullException("dutyStartRegistration");
            }

            switch(dutyStartRegistration.Result)
            {
                case DutyRegistrationResult.Success:
                    return GetSuccessfullMessage(dutyStartRegistration);

                case DutyRegistrationResult.PersonalStatusMustBeAt:
                    return TextResource.RES_ERROR_ArrivesNotificationNotPossibleBecauseOfActualAbsence;
                case DutyRegistrationResult.NoDutyPresent:
                    return TextResource.RES_ERROR_ArrivesNotificationNotPossibleBecauseThereIsNoActualDuty;
                case DutyRegistrationResult.TooEarly:
                    // TooEarly is the only failure text built from parameters: the resource's
                    // placeholders are filled from DutyInfo.Parameters, while the other failure
                    // cases read nothing but Result.
                    return LocalizationHelper.SubstituteParameters(TextResource.RES_ERROR_ArrivesNotificationNotYetPossiblePleaseTryAgainLaterXOclock, dutyStartRegistration.DutyInfo.Parameters); //arrives notification not possible, please try later at X o'clock (where X is the value of the parameter earliest start time set in the duty configuration)
                case DutyRegistrationResult.CallOffline:
                    return TextResource.RES_ERROR_AProblemHasOccurredArrivesNotificationHasNOTBeenEntered;

                default:
                    throw new InvalidOperationException("Unknown duty registration result code");
            }
        }
        #endregion Public Members

        #region Private Members
        /// <summary>
        /// Builds the success text as the confirmation resource, a newline, then the additional
        /// lines. A null or empty MessageFormat selects the fixed-template builder; any other value
        /// selects the key-driven one.
        /// </summary>
        private string GetSuccessfullMessage(DutyStartRegistration dutyStartRegistration)
        {
            var message = TextResource.RES_ArrivesNotificationEntered;
            message += "\n";

            if (string.IsNullOrEmpty(dutyStartRegistration.MessageFormat))
            {
                //Registration successful: Duty/Vehicle-Result/Messages are returned in fixed form (out of business logic)
                message += this.GetStaticSuccessfullAdditionalMessage(dutyStartRegistration);
            }
            else
            {
                //Registration successful: The format of the messages-text which keys should be filled by which values are returned by the backend
                message += this.GetDynamicSuccessfullAdditionalMessage(dutyStartRegistration);
            }

            // If the fixed-template builder returned null because there were no duty parameters
            // and no vehicle entries, += treats it as empty, so the result is just the
            // confirmation line plus a newline.
            return message;
        }

        //The Duty/Vehicle-Result/Messages are returned in fixed form (out of business logic)
        private string GetStaticSuccessfullAdditionalMessage(DutyStartRegistration dutyStartRegistration)
        {
            // Starts as null rather than empty; += treats null as an empty string, so the method
            // returns null only when neither the duty block nor any vehicle entry appends text.
            string message = null;

            // The whole duty block is skipped when DutyInfo or its Parameters is missing; the
            // vehicle block below is evaluated independently either way.
            if (dutyStartRegistration?.DutyInfo?.Parameters != null)
            {
                //Duty   
                //Your duty %(Duty)% has been in progress for %(MinutesAfterPlanned)% minutes 
                //Your duty %(Duty)% has been finished for %(MinutesAfterPlanned)% minutes 
                //Your duty %(Duty)% begins in %(MinutesBeforePlanned)% minutes 

                string messageTemplate;
                // An id outside the three handled values adds no duty line, so the registration
                // still reads as successful.
                switch ((DutyStartDutyInfoId)dutyStartRegistration.DutyInfo.Id)
                {
                    case DutyStartDutyInfoId.AlreadyRunning:
                        messageTemplate = TextResource.RES_YourDutyXHasBeenInProgressForXMinutes;
                        break;

                    case DutyStartDutyInfoId.AlreadyFinished:
                        messageTemplate = TextResource.RES_YourDutyXHasBeenFinishedForXMinutes;
                        break;

                    case DutyStartDutyInfoId.Success:
                        messageTemplate = TextResource.RES_YourDutyXBeginsInXMinutes;
                        break;

                    default:
                        messageTemplate = string.Empty;
                        break;
                }

                // The chosen template's placeholders are filled from the same DutyInfo.Parameters
                // dictionary that the following key check reads.
                message += LocalizationHelper.SubstituteParameters(messageTemplate, dutyStartRegistration.DutyInfo.Parameters);


                // The next-duty-part line is added only when the parameters contain the key named
                // after FirstDutySpellRelStartTime. It goes on its own line after the duty line.
                if (dutyStartRegistration.DutyInfo.Parameters.ContainsKey(DutyStartParameterKey.FirstDutySpellRelStartTime.ToString()))
                {
                    message += "\n";
                    message += LocalizationHelper.SubstituteParameters(TextResource.RES_NextDutyPartStartIn_X_Min, dutyStartRegistration.DutyInfo.Parameters);
                }
            }


            // Every vehicle entry starts with a newline, so even with no duty text the first
            // vehicle line is preceded by a line break.
            if (dutyStartRegistration?.VehicleInfos != null)
            {
                foreach (StringResource messageVehicle in dutyStartRegistration.VehicleInfos)
                {
                    message += "\n";

                    // The entry's numeric Id is cast to the assignment code; a code not listed
                    // below leaves only the newline added above, which shows up as an empty line.
                    switch ((DutyStartVehicleAssignmentCode)messageVehicle.Id)
                    {

                        // For an OK assignment, the template with a start time is used only when
                        // the vehicle's parameters contain the StartTime key; otherwise the
                        // shorter vehicle-and-parking-space template is filled from the same
                        // dictionary.
                        case DutyStartVehicleAssignmentCode.Ok:
                            //Vehicle OK:
                            //Starttime: %(StartTime)%: Fahrzeug: %(VehicleName)% (Standort: %()%) 
                            //Your vehicle %(VehicleName)% is located at %(ParkingSpaceName)% 

                            //with starttime:
                            //default 0
                            string templateVehicle = (messageVehicle.Parameters.ContainsKey(DutyStartParameterKey.StartTime.ToString()) ? TextResource.RES_StartTimeXVehicleXParkingPlaceX : TextResource.RES_VehicleXParkingSpaceX);
                            message += LocalizationHelper.SubstituteParameters(templateVehicle, messageVehicle.Parameters);
                            break;

                        // The wrong-location, wrong-time and error codes append fixed texts and
                        // ignore the entry's parameters.
                        case DutyStartVehicleAssignmentCode.WrongLocation:
                            //You are logging on at the wrong location
                            message += TextResource.RES_YouAreLoggingOnAtTheWrongLocation;
                            break;
                        case DutyStartVehicleAssignmentCode.WrongRegistrationTime:
                            //You are logging on outside of the permitted time-slot
                            message += TextResource.RES_YouAreLoggingOnOutsideOfThePermittedTimeSlot;
                            break;
                        case DutyStartVehicleAssignmentCode.ErrorOccured:
                            //The vehicle parking space-data cannot be accessed at present
                            message += TextResource.RES_VehicleparkingSpaceDataCannotBeAccessedAtPresent;
                            break;
                    }
                }
            }

            return message;
        }



        /// <summary>
        /// Builds "label : value" entries in the order the keys appear in MessageFormat, each
        /// followed by ", " and an optional newline, then removes the final ", ". A key whose data
        /// is missing or of the wrong type adds nothing, and a key listed twice produces its
        /// entries twice.
        /// </summary>
        private string GetDynamicSuccessfullAdditionalMessage(DutyStartRegistration dutyStartRegistration)
        {
            StringBuilder stringBuilder = new StringBuilder();

            // Stays null unless LineBreak appears anywhere in the key list. It is then appended
            // after every entry, not just at the LineBreak key's position; appending a null string
            // adds nothing.
            string lineBreak = null;

            if (dutyStartRegistration != null)
            {
                List<DutyStartMessageFormatKey> dutyStartMessageFormatKeys = this.GetMessageFormatKeys(dutyStartRegistration.MessageFormat);

                // When no token was recognised, the key list is empty, the builder stays empty and
                // the method returns an empty string.
                if (dutyStartMessageFormatKeys.Any())
                {
                    if (dutyStartMessageFormatKeys.Exists(x => x == DutyStartMessageFormatKey.LineBreak))
                    {
                        lineBreak = "\n";
                    }

                    foreach (DutyStartMessageFormatKey dutyStartMessageFormatKey in dutyStartMessageFormatKeys)
                    {
                        VariantParameter variantParameter;

                        // LineBreak has no case, so it adds nothing inside the loop; its only
                        // effect is the lineBreak value chosen above.
                        switch (dutyStartMessageFormatKey)
                        {
                            //Duty
                            case DutyStartMessageFormatKey.Duty:
                                if (dutyStartRegistration.DutyInfo?.Parameters != null)
                                {
                                    // Parameter dictionaries are keyed by DutyStartParameterKey
                                    // member names. The value goes through
                                    // StringBuilder.Append(object), which uses its ToString and
                                    // adds nothing for null.
                                    if (dutyStartRegistration.DutyInfo.Parameters.TryGetValue(DutyStartParameterKey.Duty.ToString(), out variantParameter))
                                    {
                                        this.StringBuilderAppend(stringBuilder, TextResource.RES_Duty, " : ", variantParameter.Value, ", ", lineBreak);
                                    }
                                }
                                break;


                            //DutyFrom
                            case DutyStartMessageFormatKey.DutyFrom:
                                if (dutyStartRegistration.DutyInfo?.Parameters != null)
                                {
                                    //Default "00:00:00:"
                                    if (dutyStartRegistration.DutyInfo.Parameters.TryGetValue(DutyStartParameterKey.StartTime.ToString(), out variantParameter))
                                    {
                                        // The as-conversion gives null when the stored value is
                                        // not a TimeSpan, so a start time stored as any other type
                                        // is silently left out rather than formatted.
                                        TimeSpan? timeSpan = variantParameter.Value as TimeSpan?;

                                        if (timeSpan.HasValue)
                                        {
                                            string timeString = DateTimeHelper.FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, timeSpan.Value);
                                            this.StringBuilderAppend(stringBuilder, TextResource.RES_From, " : ", timeString, ", ", lineBreak);
                                        }
                                    }
                                }
                                break;


                            //DutyTo
                            case DutyStartMessageFormatKey.DutyTo:
                                if (dutyStartRegistration.DutyInfo?.Parameters != null)
                                {
                                    //Default "00:00:00:"
                                    if (dutyStartRegistration.DutyInfo.Parameters.TryGetValue(DutyStartParameterKey.EndTime.ToString(), out variantParameter))
                                    {
                                        // Same rule as for the start time: an end time that is not
                                        // a TimeSpan adds no entry.
                                        TimeSpan? timeSpan = variantParameter.Value as TimeSpan?;

                                        if (timeSpan.HasValue)
                                        {
                                            string timeString = DateTimeHelper.FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, timeSpan.Value);
                                            this.StringBuilderAppend(stringBuilder, TextResource.RES_To, " : ", timeString, ", ", lineBreak);
                                        }
                                    }
                                }
                                break;


                            //DutyStartLocation
                            case DutyStartMessageFormatKey.DutyStartLocation:
                                if (dutyStartRegistration.DutyInfo?.Parameters != null)
                                {
                                    //Default "" 
                                    if (dutyStartRegistration.DutyInfo.Parameters.TryGetValue(DutyStartParameterKey.StartPlace.ToString(), out variantParameter))
                                    {
                                        this.StringBuilderAppend(stringBuilder, TextResource.RES_StartLocation, " : ", variantParameter.Value, ", ", lineBreak);
                                    }
                                }
                                break;


                            //Vehicle
                            case DutyStartMessageFormatKey.Vehicle:
                                // Vehicle keys add one entry per vehicle that carries the
                                // requested parameter, so with two vehicles the label can appear
                                // twice. Vehicles with null Parameters are skipped.
                                if (dutyStartRegistration.VehicleInfos != null)
                                {
                                    foreach (StringResource messageVehicle in dutyStartRegistration.VehicleInfos)
                                    {
                                        if (messageVehicle.Parameters != null)
                                        {
                                            if (messageVehicle.Parameters.TryGetValue(DutyStartParameterKey.Number.ToString(), out variantParameter))
                                            {
                                                this.StringBuilderAppend(stringBuilder, TextResource.RES_Vehicle, " : ", variantParameter.Value, ", ", lineBreak);
                                            }
                                        }
                                    }
                                }
                                break;


                            //VehicleStartTime
                            case DutyStartMessageFormatKey.VehicleStartTime:
                                if (dutyStartRegistration.VehicleInfos != null)
                                {
                                    foreach (StringResource messageVehicle in dutyStartRegistration.VehicleInfos)
                                    {
                                        if (messageVehicle.Parameters != null)
                                        {
                                            if (messageVehicle.Parameters.TryGetValue(DutyStartParameterKey.StartTime.ToString(), out variantParameter))
                                            {
                                                TimeSpan? timeSpan = variantParameter.Value as TimeSpan?;

                                                if (timeSpan.HasValue)
                                                {
                                                    string timeString = DateTimeHelper.FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, timeSpan.Value);
                                                    this.StringBuilderAppend(stringBuilder, TextResource.RES_StartTime, " : ", timeString, ", ", lineBreak);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;


                            //VehicleEndTime
                            case DutyStartMessageFormatKey.VehicleEndTime:
                                if (dutyStartRegistration.VehicleInfos != null)
                                {
                                    foreach (StringResource messageVehicle in dutyStartRegistration.VehicleInfos)
                                    {
                                        if (messageVehicle.Parameters != null)
                                        {
                                            if (messageVehicle.Parameters.TryGetValue(DutyStartParameterKey.EndTime.ToString(), out variantParameter))
                                            {
                                                TimeSpan? timeSpan = variantParameter.Value as TimeSpan?;

                                                if (timeSpan.HasValue)
                                                {
                                                    string timeString = DateTimeHelper.FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, timeSpan.Value);
                                                    this.StringBuilderAppend(stringBuilder, TextResource.RES_EndTime, " : ", timeString, ", ", lineBreak);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;


                            //VehicleCount
                            case DutyStartMessageFormatKey.VehicleCount:
                                // The count comes from each vehicle's own LogicalVehicleCount
                                // parameter; it is not computed from the number of entries in
                                // VehicleInfos.
                                if (dutyStartRegistration.VehicleInfos != null)
                                {
                                    foreach (StringResource messageVehicle in dutyStartRegistration.VehicleInfos)
                                    {
                                        if (messageVehicle.Parameters != null)
                                        {
                                            if (messageVehicle.Parameters.TryGetValue(DutyStartParameterKey.LogicalVehicleCount.ToString(), out variantParameter))
                                            {
                                                this.StringBuilderAppend(stringBuilder, TextResource.RES_NumberOfVehicles, " : ", variantParameter.Value, ", ", lineBreak);
                                            }
                                        }
                                    }
                                }
                                break;


                            //VehicleParkingPlace
                            case DutyStartMessageFormatKey.VehicleParkingPlace:
                                if (dutyStartRegistration.VehicleInfos != null)
                                {
                                    foreach (StringResource messageVehicle in dutyStartRegistration.VehicleInfos)
                                    {
                                        if (messageVehicle.Parameters != null)
                                        {
                                            if (messageVehicle.Parameters.TryGetValue(DutyStartParameterKey.ParkingPlace.ToString(), out variantParameter))
                                            {
                                                this.StringBuilderAppend(stringBuilder, TextResource.RES_ParkingPlace, " : ", variantParameter.Value, ", ", lineBreak);
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            var message = stringBuilder.ToString();

            // Example: entries A=1 and B=2 without LineBreak give "A : 1, B : 2, ", and removing
            // the last ", " yields "A : 1, B : 2". With LineBreak the builder holds "A : 1, \nB :
            // 2, \n" and the result is "A : 1, \nB : 2\n", keeping the final newline.
            int lastCommaIndex = message.LastIndexOf(", ", StringComparison.Ordinal);
            // An empty builder contains no separator, so the empty string is returned unchanged.
            if (lastCommaIndex < 0)
            {
                return message;
            }

            return message.Remove(lastCommaIndex, ", ".Length);
        }

        /// <summary>
        /// Appends the five parts in order with no checks; every caller passes " : " and ", ", plus
        /// either null or "\n" as the line break.
        /// </summary>
        private void StringBuilderAppend(StringBuilder stringBuilder, string label, string separator, object value, string comma, string lineBreak)
        {
            stringBuilder.Append(label);
            stringBuilder.Append(separator);
            stringBuilder.Append(value);
            stringBuilder.Append(comma);
            stringBuilder.Append(lineBreak);
        }

        /// <summary>
        /// Removes all whitespace, splits on commas and compares each part case-sensitively with
        /// "#" plus an acronym name; unmatched parts are dropped without error. For example, "
        /// #DIENST , #xyz,#LB" becomes "#DIENST,#xyz,#LB" and yields Duty then LineBreak.
        /// </summary>
        private List<DutyStartMessageFormatKey> GetMessageFormatKeys(string messageFormat)
        {
            List<DutyStartMessageFormatKey> dutyStartMessageFormatKeys = new List<DutyStartMessageFormatKey>();

            if (!string.IsNullOrEmpty(messageFormat))
            {
                //Formatted as follows
                //#DIENST, #DVONZ, #DBISZ, #DANFO, #FZG, #FANFZ, #FENDZ, #FZGANZ, #FZGPLATZ, #LB
                messageFormat = Regex.Replace(messageFormat, @"\s+", "");

                // Empty parts from doubled or trailing commas match nothing and are ignored; order
                // and duplicates of recognised parts are kept.
                foreach (string messageFormatPart in messageFormat.Split(',').ToList())
                {
                    if (messageFormatPart == "#" + DutyStartMessageFormatKeyAcronym.DIENST.ToString())
                    {
                        dutyStartMessageFormatKeys.Add(DutyStartMessageFormatKey.Duty);
                    }
                    else if (messageFormatPart == "#" + DutyStartMessageFormatKeyAcronym.DVONZ.ToString())
                    {
                        dutyStartMessageFormatKeys.Add(DutyStartMessageFormatKey.DutyFrom);
                    }
                    else if (messageFormatPart == "#" + DutyStartMessageFormatKeyAcronym.DBISZ.ToString())
                    {
                        dutyStartMessageFormatKeys.Add(DutyStartMessageFormatKey.DutyTo);
                    }
                    else if (messageFormatPart == "#" + DutyStartMessageFormatKeyAcronym.DANFO.ToString())
                    {
                        dutyStartMessageFormatKeys.Add(DutyStartMessageFormatKey.DutyStartLocation);
                    }
                    else if (messageFormatPart == "#" + DutyStartMessageFormatKeyAcronym.FZG.ToString())
                    {
                        dutyStartMessageFormatKeys.Add(DutyStartMessageFormatKey.Vehicle);
                    }
                    else if (messageFormatPart == "#" + DutyStartMessageFormatKeyAcronym.FANFZ.ToString())
                    {
                        dutyStartMessageFormatKeys.Add(DutyStartMessageFormatKey.VehicleStartTime);
                    }
                    else if (messageFormatPart == "#" + DutyStartMessageFormatKeyAcronym.FENDZ.ToString())
                    {
                        dutyStartMessageFormatKeys.Add(DutyStartMessageFormatKey.VehicleEndTime);
                    }
                    else if (messageFormatPart == "#" + DutyStartMessageFormatKeyAcronym.FZGANZ.ToString())
                    {
                        dutyStartMessageFormatKeys.Add(DutyStartMessageFormatKey.VehicleCount);
                    }
                    else if (messageFormatPart == "#" + DutyStartMessageFormatKeyAcronym.FZGPLATZ.ToString())
                    {
                        dutyStartMessageFormatKeys.Add(DutyStartMessageFormatKey.VehicleParkingPlace);
                    }
                    else if (messageFormatPart == "#" + DutyStartMessageFormatKeyAcronym.LB.ToString())
                    {
                        dutyStartMessageFormatKeys.Add(DutyStartMessageFormatKey.LineBreak);
                    }
                }
            }

            // Returns an empty list, never null, for null or empty input, so the caller can call
            // Any on it directly.
            return dutyStartMessageFormatKeys;
        }
        #endregion Private Members
    }
}
