/*
 * Turns one DutyActivity into a single multi-line display string when the item view model is
 * constructed, and stores it in DuytActivityText. An absent day gives only the date and the
 * absence message. Any other day gives a fixed sequence of labelled fields, each followed by a
 * blank line. The text is computed once, so later changes to the model are not reflected unless
 * DuytActivityText is set directly.
 */
using System;
using Pelrimex.AppComm.Core.DutyWebClient;
using Pelrimex.AppComm.Common.Localization;

namespace Pelrimex.AppComm
{
    public class DutyActivityViewModel : ItemViewModel<DutyActivity>
    {
        public string DuytActivityText
        {
            get { return duytActivityText; }
            set { this.SetProperty(ref duytActivityText, value); }
        }

        string duytActivityText;

        public DutyActivityViewModel(DutyActivity model) : base(model)
        {
            DuytActivityText = CreateDutyActivityText(model);
        }

        string CreateDutyActivityText(DutyActivity dutyActivity)
        {
            // Stays null when no model is given, so DuytActivityText is null for a null
            // DutyActivity.
            string dutyActivityText = null;

            var colonSeparator = ": ";
            var lineSeparator = "\n\n";

            if (dutyActivity != null)
            {
                // An AbsenceInfo of type None is treated like no absence and falls through to the
                // full field list.
                if (dutyActivity.AbsenceInfo != null && dutyActivity.AbsenceInfo.Type != AbsenceInfoType.None)
                {
                    dutyActivityText = DateTimeHelper.FormatDateTime(DateTimeFormatSpecifier.ShortDatePattern, dutyActivity.Date);
                    dutyActivityText += lineSeparator;
                    dutyActivityText += TextResource.RES_YouAreAbsentOnThisDay;
                }
                else
                {
                    // Example: StartTime 06:30 and EndTime 14:45 give 08:15, printed as "08:15".
                    // Only Hours and Minutes are formatted, so whole days in the span do not
                    // appear.
                    TimeSpan? duration = dutyActivity.EndTime - dutyActivity.StartTime;
                    var fromFormatted = DateTimeHelper.FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, dutyActivity.StartTime);
                    var toFormatted = DateTimeHelper.FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, dutyActivity.EndTime);
                    // A missing duration leaves the Duration value empty rather than "-", unlike
                    // the text fields below.
                    var durationFormatted = duration.HasValue ? string.Format("{0:00}:{1:00}", duration.Value.Hours, duration.Value.Minutes) : null;
                    // On this branch AbsenceInfo is null or of type None, but its Text is still
                    // shown when present; otherwise "-".
                    var absenceFormatted = "-";
                    if (dutyActivity.AbsenceInfo != null && dutyActivity.AbsenceInfo.Text != null)
                    {
                        absenceFormatted = dutyActivity.AbsenceInfo.Text;
                    }
                    // Labels come from TextResource and are joined to values with ": ". A null
                    // DutyText, StartLocation, EndLocation, Line, Course, Block or DutySpellText
                    // is shown as "-". Every field, including the last, ends with a blank line.
                    dutyActivityText = TextResource.RES_Date + colonSeparator + DateTimeHelper.FormatDateTime(DateTimeFormatSpecifier.ShortDatePattern, dutyActivity.Date) + lineSeparator +
                                                    TextResource.RES_Duty + colonSeparator + (dutyActivity.DutyText != null ? dutyActivity.DutyText : "-") + lineSeparator +
                                                    TextResource.RES_From + colonSeparator + fromFormatted + lineSeparator +
                                                    TextResource.RES_StartLocation + colonSeparator + (dutyActivity.StartLocation != null ? dutyActivity.StartLocation : "-") + lineSeparator +
                                                    TextResource.RES_To + colonSeparator + toFormatted + lineSeparator +
                                                    TextResource.RES_EndLocation + colonSeparator + (dutyActivity.EndLocation != null ? dutyActivity.EndLocation : "-") + lineSeparator +
                                                    TextResource.RES_Duration + colonSeparator + durationFormatted + lineSeparator +
                                                    TextResource.RES_Absence + colonSeparator + absenceFormatted + lineSeparator +
                                                    TextResource.RES_Line + colonSeparator + (dutyActivity.Line != null ? dutyActivity.Line : "-") + lineSeparator +
                                                    TextResource.RES_Course + colonSeparator + (dutyActivity.Course != null ? dutyActivity.Course : "-") + lineSeparator +
                                                    TextResource.RES_Block + colonSeparator + (dutyActivity.Block != null ? dutyActivity.Block : "-") + lineSeparator +
                                                    TextResource.RES_Description + colonSeparator + (dutyActivity.DutySpellText != null ? dutyActivity.DutySpellText : "-") + lineSeparator;
                }
            }

            return dutyActivityText;
        }
    }
}
