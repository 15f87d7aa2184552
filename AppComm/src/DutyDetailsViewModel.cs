/*
 * Shows the details of one Duty received through navigation. OnNavigatedTo reads the "duty"
 * parameter, and CreateDetailsText turns it into one string of labelled lines stored in
 * DetailsText for binding. GetDutyWorkloadCategoryText supplies the localized category word for
 * the stress line. A parameter that is missing or is not a Duty gives a null Duty and therefore a
 * null DetailsText. LoadAsync and the other navigation callbacks do nothing here.
 */
using System;
using System.Threading.Tasks;
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core.DutyWebClient;
using Prism.Navigation;

namespace Pelrimex.AppComm
{
    public class DutyDetailsViewModel : ContentPageBaseViewModel, INavigationAware
    {
        public string DetailsText
        {
            get { return detailsText; }
            set { this.SetProperty(ref detailsText, value); }
        }

        string detailsText;

        public DutyDetailsViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        string CreateDetailsText(Duty duty)
        {
            string detailsText = null;

            if (duty != null)
            {
                // An absent day replaces the whole text with the absence message. An AbsenceInfo
                // of type None counts as present.
                if (duty.AbsenceInfo != null && duty.AbsenceInfo.Type != AbsenceInfoType.None)
                {
                    detailsText = TextResource.RES_YouAreAbsentOnThisDay;
                }
                else
                {
                    // Example: StartTime 07:00 and EndTime 15:30 give 08:30, shown as "08:30". If
                    // either time is missing, the duration is null and its label is followed by
                    // nothing.
                    var duration = duty.EndTime - duty.StartTime;
                    var colonSeparator = ": ";
                    var lineSeparator = "\n\n";
                    var shortFrom = duty.ValidFrom.HasValue ? DateTimeHelper.FormatDateTime(DateTimeFormatSpecifier.ShortDatePattern, duty.ValidFrom.Value) : null;
                    var startTime = duty.StartTime.HasValue ? DateTimeHelper.FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, duty.StartTime.Value) : null;
                    var endTime = duty.EndTime.HasValue ? DateTimeHelper.FormatTimeSpan(TimeSpanFormatSpecifier.ShortTime, duty.EndTime.Value) : null;
                    var FormattedDuration = duration.HasValue ? $"{duration.Value.Hours:00}:{duration.Value.Minutes:00}" : null;
                    // Workload reads as the points, a slash and the category word, for example "12
                    // / " plus the Green text. An Invalid category leaves only "12 / ", and a null
                    // Workload leaves the Stress value empty.
                    var workload = duty.Workload != null ? duty.Workload.Points + " / " + GetDutyWorkloadCategoryText(duty.Workload.Category) : null;
                    // Values are concatenated directly, so a null ShortText, DayInfo, DutyInfo,
                    // StartLocation or Description leaves an empty value after its label. The
                    // Stress line comes last and has no trailing blank line.
                    detailsText = TextResource.RES_Duty + colonSeparator + duty.ShortText + lineSeparator +
                                  TextResource.RES_ValidFrom + colonSeparator + shortFrom + lineSeparator +
                                  TextResource.RES_From + colonSeparator + startTime + lineSeparator +
                                  TextResource.RES_To + colonSeparator + endTime + lineSeparator +
                                  TextResource.RES_DutyDuration + colonSeparator + FormattedDuration + lineSeparator +
                                  TextResource.RES_DayType + colonSeparator + duty.DayInfo?.Text + lineSeparator +
                                  TextResource.RES_DutyType + colonSeparator + duty.DutyInfo?.Text + lineSeparator +
                                  TextResource.RES_StartLocation + colonSeparator + duty.StartLocation + lineSeparator +
                                  TextResource.RES_Description + colonSeparator + duty.Description + lineSeparator +
                                  TextResource.RES_Stress + colonSeparator + workload;
                }
            }

            return detailsText;
        }

        string GetDutyWorkloadCategoryText(DutyWorkloadCategory dutyWorkloadCategory)
        {
            string dutyWorkloadCategoryText = null;

            // Green, Yellow and Red map to localized words and Invalid maps to null. Any other
            // enum value throws ArgumentOutOfRangeException, which then surfaces from
            // CreateDetailsText and OnNavigatedTo.
            switch (dutyWorkloadCategory)
            {
                case DutyWorkloadCategory.Invalid:
                    break;
                case DutyWorkloadCategory.Green:
                    dutyWorkloadCategoryText = TextResource.RES_Green;
                    break;
                case DutyWorkloadCategory.Yellow:
                    dutyWorkloadCategoryText = TextResource.RES_Yellow;
                    break;
                case DutyWorkloadCategory.Red:
                    dutyWorkloadCategoryText = TextResource.RES_Red;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dutyWorkloadCategory), dutyWorkloadCategory, "Unknown dutyWorkloadCategory");
            }

            return dutyWorkloadCategoryText;
        }

        protected override async Task LoadAsync(bool live)
        {
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            // The null-conditional handles null parameters, and the as-cast turns a value of
            // another type into null instead of throwing.
            DetailsText = CreateDetailsText(parameters?["duty"] as Duty);
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }
    }
}
