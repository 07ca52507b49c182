/*
 * Shows how many records each of five meter archives holds and how full each one is, plus the fill
 * of all five together. Accepting the panel asks HeatMeterManager to refresh the archive counts.
 * The answer arrives later through the ReadParameter event of the read archive service, which the
 * constructor subscribes to and Cleanup unsubscribes from. The handler stores the five counts and
 * then raises change notices for the percentages computed from them.
 */
using System;

using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Services;
using At.Application.Elf2Serwis.ViewModels.FramEdit;

using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.RefreshControl
{
	public class ArchiveViewModel : FrameViewModel<ArchiveModel>
	{

		private ushort? _minuteArchiveRecordCount;
		private ushort? _hourArchiveRecordCount;
		private ushort? _dayArchiveRecordCount;
		private ushort? _monthArchiveRecordCount;
		private ushort? _yearArchiveRecordCount;

		public ushort? MinuteArchiveRecordCount
		{
			get { return _minuteArchiveRecordCount; }
			private set
			{
				if (_minuteArchiveRecordCount != value)
				{
					_minuteArchiveRecordCount = value;
					// A null count never compares greater, so capacity only grows. For example,
					// 250 minute records against 200 raises the capacity to 250 and shows 100%.
					if (value > MaxMinuteArchiveRecordCount)
					{
						MaxMinuteArchiveRecordCount = value;
					}
					RaisePropertyChanged(nameof(MinuteArchiveRecordCount));
				}
			}
		}
		public ushort? HourArchiveRecordCount
		{
			get => _hourArchiveRecordCount;
			private set
			{
				if (_hourArchiveRecordCount != value)
				{
					if (value > MaxHourArchiveRecordCount)
					{
						MaxHourArchiveRecordCount = value;
					}
					_hourArchiveRecordCount = value;
					RaisePropertyChanged(nameof(HourArchiveRecordCount));
				}
			}
		}
		public ushort? DayArchiveRecordCount
		{
			get => _dayArchiveRecordCount;
			private set
			{
				if (_dayArchiveRecordCount != value)
				{
					if (value > MaxDayArchiveRecordCount)
					{
						MaxDayArchiveRecordCount = value;
					}
					_dayArchiveRecordCount = value;
					RaisePropertyChanged(nameof(DayArchiveRecordCount));
				}
			}
		}
		public ushort? MonthArchiveRecordCount
		{
			get => _monthArchiveRecordCount;
			private set
			{
				if (_monthArchiveRecordCount != value)
				{
					if (value > MaxMonthArchiveRecordCount)
					{
						MaxMonthArchiveRecordCount = value;
					}
					_monthArchiveRecordCount = value;
					RaisePropertyChanged(nameof(MonthArchiveRecordCount));
				}
			}
		}
		public ushort? YearArchiveRecordCount
		{
			get => _yearArchiveRecordCount;
			private set
			{
				if (_yearArchiveRecordCount != value)
				{
					if (value > MaxYearArchiveRecordCount)
					{
						MaxYearArchiveRecordCount = value;
					}
					_yearArchiveRecordCount = value;
					RaisePropertyChanged(nameof(YearArchiveRecordCount));
				}
			}
		}

		/// <summary>
		/// These are default capacities, 1571 records in total. A setter above raises one whenever
		/// a larger count arrives.
		/// </summary>
		public ushort? MaxMinuteArchiveRecordCount { get; private set; } = 200;
		public ushort? MaxHourArchiveRecordCount { get; private set; } = 744;
		public ushort? MaxDayArchiveRecordCount { get; private set; } = 366;
		public ushort? MaxMonthArchiveRecordCount { get; private set; } = 241;
		public ushort? MaxYearArchiveRecordCount { get; private set; } = 20;


		/// <summary>
		/// Total fill is the sum of counts over the sum of capacities. It is null until all five
		/// counts are known.
		/// </summary>
		public int? AllArchivePercent => GetPercent(GetSum(), ConstField);
		public int? MinuteArchiveRecordCountPercent => GetPercent(MinuteArchiveRecordCount, MaxMinuteArchiveRecordCount);
		public int? HourArchiveRecordCountPercent => GetPercent(HourArchiveRecordCount, MaxHourArchiveRecordCount);
		public int? DayArchiveRecordCountPercent => GetPercent(DayArchiveRecordCount, MaxDayArchiveRecordCount);
		public int? MonthArchiveRecordCountPercent => GetPercent(MonthArchiveRecordCount, MaxMonthArchiveRecordCount);
		public int? YearArchiveRecordCountPercent => GetPercent(YearArchiveRecordCount, MaxYearArchiveRecordCount);

		public override string Name => LanguageManager.Current.GetString("ArchiveControl_Header", false);

		public ArchiveViewModel()
		{
			// Removing the handler before adding it keeps it from being attached twice to the
			// shared service.
			HeatMeterManager.Current.ReadArchiveService.ReadParameter -= ReadArchiveService_ReadParameter;
			HeatMeterManager.Current.ReadArchiveService.ReadParameter += ReadArchiveService_ReadParameter;
		}
		public override ParameterCloneable GetFrame()
		{
			return new ArchiveModel();
		}


		/// <summary>
		/// Without this, the service would keep calling the handler of a view model that has been
		/// cleaned up.
		/// </summary>
		public override void Cleanup()
		{
			HeatMeterManager.Current.ReadArchiveService.ReadParameter -= ReadArchiveService_ReadParameter;
			base.Cleanup();
		}




		/// <summary>
		/// Any exception from the request is shown to the user as an alert. Counts reach
		/// the panel only through ReadParameter.
		/// </summary>
		protected override void OnAcceptCommand()
		{
			try
			{
				HeatMeterManager.Current.RefreshArchiveCount();
			}
			catch (Exception ex)
			{
				DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.String("Exception_ErrorTitle"));
			}
		}

		private void ReadArchiveService_ReadParameter(ResponseEventArgs responseEventArgs)
		{

			// Responses outside a diagnostic read, and events of any other type, are ignored. The
			// type test also binds args for the assignments below.
			if (!HeatMeterManager.Current.IsDiagnosticRead || !(responseEventArgs is ArchiveRecordCountReadEventArgs args))
			{
				return;
			}
			// On any protocol error the localized message is shown and the previous counts stay on
			// screen.
			if (responseEventArgs.ErrorCode != AT.Protocols.Pt012018.ErrorCodes.NoError)
			{
				DialogManager.Current.OnShowAlert(LanguageManager.String(responseEventArgs.ErrorCode), LanguageManager.String("Exception_ErrorTitle"));
				return;
			}

			MinuteArchiveRecordCount = args.MinuteArchiveRecordCount;
			HourArchiveRecordCount = args.HourArchiveRecordCount;
			DayArchiveRecordCount = args.DayArchiveRecordCount;
			MonthArchiveRecordCount = args.MonthArchiveRecordCount;
			YearArchiveRecordCount = args.YearArchiveRecordCount;
			// The percentages are computed properties, so they need explicit notices. Raising them
			// after all five counts are set lets the total see a complete set.
			RaisePropertyChanged(nameof(AllArchivePercent));

			RaisePropertyChanged(nameof(MinuteArchiveRecordCountPercent));
			RaisePropertyChanged(nameof(HourArchiveRecordCountPercent));
			RaisePropertyChanged(nameof(DayArchiveRecordCountPercent));
			RaisePropertyChanged(nameof(MonthArchiveRecordCountPercent));


			RaisePropertyChanged(nameof(YearArchiveRecordCountPercent));
		}

		/// <summary>
		/// Value cannot throw here: every capacity starts non-null and is replaced only by a
		/// larger, non-null count.
		/// </summary>
		private int ConstField => MaxMinuteArchiveRecordCount.Value + MaxHourArchiveRecordCount.Value + MaxDayArchiveRecordCount.Value + MaxMonthArchiveRecordCount.Value + MaxYearArchiveRecordCount.Value;

		/// <summary>
		/// Returns null if any count is missing, so no partial total is shown.
		/// </summary>
		private int? GetSum()
		{
			if (!MinuteArchiveRecordCount.HasValue || !HourArchiveRecordCount.HasValue || !DayArchiveRecordCount.HasValue || !MonthArchiveRecordCount.HasValue || !YearArchiveRecordCount.HasValue)
			{
				return default(int?);
			}
			return MinuteArchiveRecordCount.Value + HourArchiveRecordCount.Value + DayArchiveRecordCount.Value + MonthArchiveRecordCount.Value + YearArchiveRecordCount.Value;
		}

		/// <summary>
		/// Returns null if either input is missing, and 0 if either is zero, which also avoids
		/// dividing by zero.
		/// </summary>
		private int? GetPercent(int? sumOne, int? SumTwo)
		{

			if (!sumOne.HasValue || !SumTwo.HasValue)
			{
				return default(int?);
			}
			if (sumOne == 0 || SumTwo == 0)
			{
				return 0;
			}
			// Adding 0.5 before truncating rounds half up. For example, 57 of 200 gives 28.5 + 0.5
			// = 29, and 1000 of 1571 gives 63.65 + 0.5, which truncates to 64.
			double? v = sumOne * 100.0 / SumTwo + 0.5;
			return (int?)v.Value;

		}
	}
}
