/*
 * Wraps one overtime request for display in a list, turning its raw fields into bindable text,
 * colour and opacity. Department and duty-profile ids are resolved by a linear search through the
 * lookup collections passed in at construction, with fallback text when an id is missing or
 * unmatched. Every property is computed from the wrapped request on each read, so nothing is
 * cached and no change notification is raised. The withdraw command is supplied by the caller and
 * only exposed here.
 */
using System;
using System.Collections.Generic;
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core.EmployeeRequestWebClient;
using Prism.Mvvm;
using Xamarin.Forms;
using System.Linq;

namespace Pelrimex.AppComm
{
	public class OvertimeEmployeeRequestItemViewModel : BindableBase
	{
		private readonly OvertimeEmployeeRequest request;
		private readonly ICollection<OperatingDepartmentInfo> departments;
		private readonly ICollection<DutyProfileInfo> profiles;

		public OvertimeEmployeeRequestItemViewModel(OvertimeEmployeeRequest request, ICollection<OperatingDepartmentInfo> departments,
			ICollection<DutyProfileInfo> profiles, Command withdrawRequestCommand)
		{
			this.request = request;
			this.departments = departments;
			this.profiles = profiles;
			WithdrawRequestCommand = withdrawRequestCommand;
		}

		public Command WithdrawRequestCommand { get; private set; }

		public int RequestId { get { return request.Id; } }
		public DateTime CreationTime { get { return request.CreationTime; } }
		public DateTime StartOperatingDay { get { return request.StartOperatingDay; } }
		public DateTime EndOperatingDay { get { return request.EndOperatingDay; } }

		public string OperatingDateRangeLine
		{
			get
			{
				var range = "";

				// Dates are compared without time of day, so a single-day request shows one short
				// date and any other shows "start – end"; either is then followed by the profile
				// name.
				if (request.StartOperatingDay.Date.Equals(request.EndOperatingDay.Date))
					range = string.Format("{0:d}", request.StartOperatingDay.Date);
				else
					range = string.Format("{0:d} – {1:d}", request.StartOperatingDay.Date, request.EndOperatingDay.Date);

				return string.Format("{0}, {1}", range, DutyProfile);
			}
		}
		public string RequestLine
		{
			get
			{
				return string.Format("{0} {1}, {2}", TextResource.RES_Request, RequestId, CreationTime.ToLocalTime());
			}
		}
		public string OperatingWhatAndWhereLine
		{
			get
			{
				// GetDepartmentName yields " " for no id and "" for an unmatched id, so trimming
				// hides both cases and only a matched department, such as " / Name", produces a
				// line.
				if ((OperatingDepartment == null) || OperatingDepartment.Trim().Equals(""))
					return null;
				return string.Format("{0}", OperatingDepartment);
			}
		}
		public string Comment { get { return request.Comment; } }
		public string OperatingDepartment { get { return GetDepartmentName(request.OperatingDepartmentId); } }
		public string DutyProfile { get { return GetProfileName(request.DutyProfileId); } }
		public string State { get { return request.State.ToString(); } }
		/// <summary>
		/// An end time equal to or later than now counts as current and gets opacity 1; earlier
		/// ones are faded to 0.7, matching the grey text below.
		/// </summary>
		public double Opacity { get { return request.EndOperatingDay.CompareTo(DateTime.Now) >= 0 ? 1 : 0.7; } }
		public Color TextColor
		{
			get
			{
				if (request.EndOperatingDay.CompareTo(DateTime.Now) >= 0)
					return Color.Black;
				else
					return Color.FromHex("#FF808080");
			}
		}

		private string GetDepartmentName(int? id)
		{
			if (!id.HasValue)
				return " ";

			if (departments != null && departments.Any())
			{
				foreach (var info in departments)
					if (info.Id == id.Value)
						return string.Format(" / {0}", info.Name);
			}

			return "";
		}


		private string GetProfileName(int id)
		{
			if (profiles != null && profiles.Any())
			{
				foreach (var info in profiles)
					if (info.Id == id)
						return info.Name;
			}

			// Unknown or unloaded profiles still show their id; for example, id 7 gives "(Profil
			// 7)".
			return string.Format("(Profil {0})", id);
		}
	}
}
