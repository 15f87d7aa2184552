/*
 * Adapts one duty record for display in the duties list. It turns the record into label texts and
 * colours. Colours are looked up by id in the colour tables of the configuration settings. The
 * show-details and overtime commands come from the owning page.
 */
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
	public class DutyViewModel : ItemViewModel<Pelrimex.AppComm.Core.DutyWebClient.Duty>
	{
		private Core.ConfigurationWebClient.ConfigurationSettings colorMappings;

		/// <summary>
		/// Each read creates a new command whose CanExecute always returns false, so bound controls
		/// stay disabled.
		/// </summary>
		public ICommand SwapDutyCommand { get { return new Command<DutyViewModel>(SwapDuty, CanSwapDuty); } }
		public Command RequestHolidayCommand { get { return new Command<DutyViewModel>(RequestHoliday, CanRequestHoliday); } }
		public Command RequestOvertimeCommand { get; private set; }
		public Command ShowDetailsCommand { get; private set; }

		public void SwapDuty(DutyViewModel item)
		{
		}

		public bool CanSwapDuty(DutyViewModel item)
		{
			return false;
		}

		public void RequestHoliday(DutyViewModel item)
		{
		}

		public bool CanRequestHoliday(DutyViewModel item)
		{
			return false;
		}

		public DutyViewModel(Core.DutyWebClient.Duty duty, Core.ConfigurationWebClient.ConfigurationSettings colorMappings, Command showDetailsCommand, Command requestOvertimeCommand) : base(duty)
		{
			this.ShowDetailsCommand = showDetailsCommand;
			this.RequestOvertimeCommand = requestOvertimeCommand;
			this.ColorMappings = colorMappings;
		}

		public Core.ConfigurationWebClient.ConfigurationSettings ColorMappings
		{
			get { return this.colorMappings; }
			set { SetProperty(ref this.colorMappings, value); }
		}

		/// <summary>
		/// With no absence info the type counts as None and the text shows weekday, date and start
		/// time. The three absence types show only weekday and date. Any other type shows the date
		/// followed by the type name in braces, for example "{SomeType}".
		/// </summary>
		public string DayLineText
		{
			get
			{
				if (Model == null) return "{null}";
				string text = "...";

				var type = (Model?.AbsenceInfo?.Type != null) ? Model.AbsenceInfo.Type : Core.DutyWebClient.AbsenceInfoType.None;
				var duty = Model?.DayInfo?.Text;

				switch (type)
				{
					case Core.DutyWebClient.AbsenceInfoType.None:
						text = $"{Model.Date:ddd} {Model.Date:d}, {Model.StartTime:hh}:{Model.StartTime:mm}";
						break;
					case Core.DutyWebClient.AbsenceInfoType.PlannedAbsence:
					case Core.DutyWebClient.AbsenceInfoType.UnplannedAbsence:
					case Core.DutyWebClient.AbsenceInfoType.Holiday:
						text = $"{Model.Date:ddd} {Model.Date:d}";
						break;
					default:
						text = $"{Model.Date:d} {{{type}}}";
						break;
				}

				return text;
			}
		}

		/// <summary>
		/// When there is no duty text, a localized absence label is used, with the
		/// present-without-duty text as the fallback. Otherwise, if start and end differ, the
		/// duration is appended: 08:00 to 16:30 gives " (08:30)".
		/// </summary>
		public string DutyTypeText
		{
			get
			{
				if (Model == null) return "{null}";

				var duty = Model?.DutyInfo?.Text;
				var extra = "";
				if (duty == null)
				{
					switch (Model?.AbsenceInfo?.Type)
					{
						case Core.DutyWebClient.AbsenceInfoType.PlannedAbsence:
							duty = $"{ TextResource.RES_PlannedAbsence }";
							break;
						case Core.DutyWebClient.AbsenceInfoType.UnplannedAbsence:
							duty = $"{ TextResource.RES_UnplannedAbsence }";
							break;
						case Core.DutyWebClient.AbsenceInfoType.Holiday:
							duty = $"{ TextResource.RES_Holiday }";
							break;
						default:
							duty = $"{ TextResource.RES_PresentWithoutDuty }";
							break;
					}
				}
				else
				{
					if (Model.EndTime != Model.StartTime)
						extra = $" ({Model.EndTime - Model.StartTime:hh}:{Model.EndTime - Model.StartTime:mm})";
				}

				return $"{duty}{extra}";
			}
		}

		public string BadgeText
		{
			get
			{
				return Model.ShortText;
			}
		}

		/// <summary>
		/// The colour is looked up by the day-type number; a missing number or table gives
		/// Color.Default.
		/// </summary>
		public Color BackgroundColor
		{
			get
			{
				var color = this.GetColor(Model?.DayInfo?.Number, this.ColorMappings?.DayTypesColors);
				if (color != Color.Default) color = color.MultiplyAlpha(1.0);
				return color;
			}
		}

		public Color RulerColor
		{
			get
			{
				int? itemId = Model?.DutyInfo?.Number;
				var items = this.ColorMappings?.DutyTypesColors;
				return this.GetColor(itemId, items, defaultColor: Color.DarkGray);
			}
		}

		public Color DayLineTextColor
		{
			get { return this.BadgeTextColor; }
		}

		public Color DutyTypeTextColor
		{
			get { return this.BadgeTextColor; }
		}

		/// <summary>
		/// An absence record of type None takes a colour contrasting with the background. In every
		/// other case, including no absence record at all, the colour is looked up by the absence
		/// number, with gray as the default.
		/// </summary>
		public Color BadgeTextColor
		{
			get
			{
				var color = Color.Default;
				var absence = Model?.AbsenceInfo;
				var duty = Model?.DutyInfo;

				// bei reinen Anwesenheiten (ohne Dienstart) soll der Hintergrund als Farbe der Schrift genutzt werden
				if (absence != null && absence.Type == Core.DutyWebClient.AbsenceInfoType.None)
					color = this.BackgroundColor.ContrastColor();
				else
					color = this.GetColor(absence?.Number, this.ColorMappings?.AbsenceTypesColors, defaultColor: Color.Gray);

				return color;
			}
		}

		/// <summary>
		/// Returns the colour of the first mapping whose Id matches. A null table, a null id or no
		/// match gives defaultColor. If an exception occurs during the lookup, Color.Default is
		/// returned instead of defaultColor.
		/// </summary>
		private Color GetColor(int? itemId, System.Collections.ObjectModel.ObservableCollection<Core.ConfigurationWebClient.ColorAssignmentInfo> items, Color defaultColor = default(Color))
		{
			if (items == null) return defaultColor;
			if (!itemId.HasValue) return defaultColor;

			try
			{
				foreach (var mapping in items)
				{
					if (mapping.Id == itemId.Value)
					{
						return mapping.Color.FromPerdis();
					}
				}
				return defaultColor;
			}
			catch (Exception) {}

			return Color.Default;
		}

		/// <summary>
		/// True only when there is no duty info and an absence record exists with type None. A
		/// missing AbsenceInfo yields a null type, which does not equal None, so the result is
		/// false.
		/// </summary>
		public bool InvalidDuty
		{
			get
			{
				var duty = Model?.DutyInfo;
				var absence = Model?.AbsenceInfo?.Type;
				if (duty == null && absence == Core.DutyWebClient.AbsenceInfoType.None)
					return true;
				return false;
			}
		}

		private Color DefaultColor { get { return Color.Default; } }
	}
}
