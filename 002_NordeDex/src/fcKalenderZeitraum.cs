/*
 * Builds a calendar period, either the whole month or the Monday-to-Sunday week around a given
 * day, and shows it in 42 day cells. Init works out the period's first and last day, its day
 * count, week number, month, year and display name, then calls Populate. Populate walks the cells
 * in order: the first nTage_i cells get consecutive dates through InitTag, and the rest are hidden
 * through HideTag. InitTag and HideTag map a cell number to one of the fields cTag1_i to cTag42_i.
 * Populate reads dVon_i and nTage_i, so it only gives a meaningful result after Init has set them.
 */
namespace NordeDex
{
	using Vallara.TD.Runtime.SalSystem;
	
	public class fcKalenderZeitraum : SalFunctionalClass, IfcKalenderZeitraum, IVarLookupFunClass
	{
		/// <summary>
		/// Sets the period that holds the day: its month, or its week from Monday to Sunday;
		/// bounds, week, month, year, name and day count; then fills the cells.
		/// </summary>
		public virtual SalDecimal Init(bool bMonat_p, SalDate dHeute_p)
		{
			// Only the date part is used, so a time of day in the input cannot move the period's
			// bounds.
			System.DateTime dTag_l = dHeute_p.Value.Date;
			bMonat_i = bMonat_p;
			if (bMonat_p)
			{
				// Month mode starts on the 1st and counts the month's real length, for example 29
				// days for February 2024 and 31 for March.
				dTag_l = new System.DateTime(dTag_l.Year, dTag_l.Month, 1);
				nTage_i = System.DateTime.DaysInMonth(dTag_l.Year, dTag_l.Month);
			}
			else
			{
				// Moves back to Monday. DayOfWeek numbers Sunday as 0, so adding 6 modulo 7 gives
				// how many days the day lies past Monday: Wednesday (3) gives 2 days back, Sunday
				// (0) gives 6, and Monday (1) gives 0.
				dTag_l = dTag_l.AddDays(-(((int)dTag_l.DayOfWeek + 6) % 7));
				nTage_i = 7;
			}
			dVon_i = dTag_l;
			// The last day is the start plus one day fewer than the count, so a week from Monday
			// ends on Sunday and a 31-day month ends on the 31st.
			dBis_i = dTag_l.AddDays((double)(decimal)nTage_i - 1);
			// The week number is taken from the start day under the German calendar, with weeks
			// starting on Monday and FirstFourDayWeek as the rule. In month mode that is the week
			// holding the 1st.
			nWoche_i = System.Globalization.CultureInfo.GetCultureInfo("de-DE").Calendar.GetWeekOfYear(dTag_l, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);
			// Month and year also come from the start day, so in week mode they belong to the
			// Monday.
			nMonat_i = dTag_l.Month;
			nJahr_i = dTag_l.Year;
			// Month mode gives the German month name and year, such as "März 2024". Week mode
			// gives "KW ", then the week, a space and the year, each passed through
			// GlobalDefinitions.NSX.
			sName_i = bMonat_p ? dTag_l.ToString("MMMM yyyy", System.Globalization.CultureInfo.GetCultureInfo("de-DE")) : "KW " + GlobalDefinitions.NSX(nWoche_i) + " " + GlobalDefinitions.NSX(nJahr_i);
			// The result is Populate's, which is always 0.
			return Populate();
		}
		/// <summary>Shows the period's days in the first cells, one a day, and hides the rest.</summary>
		public virtual SalDecimal Populate()
		{
			// The loop runs once per cell field, 1 to 42. A month has at most 31 days, so in month
			// mode cells 32 to 42 are always hidden, and in week mode cells 8 to 42 are hidden.
			for (int nTag_l = 1; nTag_l <= 42; nTag_l++)
			{
				// Cell n gets the date n−1 days after dVon_i: cell 1 is the first day, and cell 7
				// is the Sunday of a week.
				if (nTag_l <= nTage_i)
					InitTag(nTag_l, dVon_i + (nTag_l - 1));
				else
					HideTag(nTag_l);
			}
			return 0;
		}

		/// <summary>
		/// True in month mode, false in week mode, as last passed to Init.
		/// </summary>
		public bool bMonat_i = false;
		
		public string sName_i = string.Empty;
		
		public SalDecimal nWoche_i = default(SalDecimal);
		
		public SalDecimal nMonat_i = default(SalDecimal);
		
		public SalDecimal nJahr_i = default(SalDecimal);
		
		/// <summary>
		/// The number of days in the period: 7 for a week, 28 to 31 for a month. It is also the
		/// number of cells Populate shows.
		/// </summary>
		public SalDecimal nTage_i = default(SalDecimal);
		
		/// <summary>
		/// The first day of the period: the 1st of the month or the Monday.
		/// </summary>
		public SalDate dVon_i = default(SalDate);
		
		public SalDate dBis_i = default(SalDate);
		
		/// <summary>
		/// The 42 day cells. InitTag and HideTag address them by number, 1 to 42.
		/// </summary>
		public fcKalenderTag cTag1_i = new fcKalenderTag();
		
		public fcKalenderTag cTag2_i = new fcKalenderTag();
		
		public fcKalenderTag cTag3_i = new fcKalenderTag();
		
		public fcKalenderTag cTag4_i = new fcKalenderTag();
		
		public fcKalenderTag cTag5_i = new fcKalenderTag();
		
		public fcKalenderTag cTag6_i = new fcKalenderTag();
		
		public fcKalenderTag cTag7_i = new fcKalenderTag();
		
		public fcKalenderTag cTag8_i = new fcKalenderTag();
		
		public fcKalenderTag cTag9_i = new fcKalenderTag();
		
		public fcKalenderTag cTag10_i = new fcKalenderTag();
		
		public fcKalenderTag cTag11_i = new fcKalenderTag();
		
		public fcKalenderTag cTag12_i = new fcKalenderTag();
		
		public fcKalenderTag cTag13_i = new fcKalenderTag();
		
		public fcKalenderTag cTag14_i = new fcKalenderTag();
		
		public fcKalenderTag cTag15_i = new fcKalenderTag();
		
		public fcKalenderTag cTag16_i = new fcKalenderTag();
		
		public fcKalenderTag cTag17_i = new fcKalenderTag();
		
		public fcKalenderTag cTag18_i = new fcKalenderTag();
		
		public fcKalenderTag cTag19_i = new fcKalenderTag();
		
		public fcKalenderTag cTag20_i = new fcKalenderTag();
		
		public fcKalenderTag cTag21_i = new fcKalenderTag();
		
		public fcKalenderTag cTag22_i = new fcKalenderTag();
		
		public fcKalenderTag cTag23_i = new fcKalenderTag();
		
		public fcKalenderTag cTag24_i = new fcKalenderTag();
		
		public fcKalenderTag cTag25_i = new fcKalenderTag();
		
		public fcKalenderTag cTag26_i = new fcKalenderTag();
		
		public fcKalenderTag cTag27_i = new fcKalenderTag();
		
		public fcKalenderTag cTag28_i = new fcKalenderTag();
		
		public fcKalenderTag cTag29_i = new fcKalenderTag();
		
		public fcKalenderTag cTag30_i = new fcKalenderTag();
		
		public fcKalenderTag cTag31_i = new fcKalenderTag();
		
		public fcKalenderTag cTag32_i = new fcKalenderTag();
		
		public fcKalenderTag cTag33_i = new fcKalenderTag();
		
		public fcKalenderTag cTag34_i = new fcKalenderTag();
		
		public fcKalenderTag cTag35_i = new fcKalenderTag();
		
		public fcKalenderTag cTag36_i = new fcKalenderTag();
		
		public fcKalenderTag cTag37_i = new fcKalenderTag();
		
		public fcKalenderTag cTag38_i = new fcKalenderTag();
		
		public fcKalenderTag cTag39_i = new fcKalenderTag();
		
		public fcKalenderTag cTag40_i = new fcKalenderTag();
		
		public fcKalenderTag cTag41_i = new fcKalenderTag();
		
		public fcKalenderTag cTag42_i = new fcKalenderTag();
		
		/// <summary>
		/// Holds this instance, or the instance passed to the second constructor.
		/// </summary>
		private NordeDex.IfcKalenderZeitraum root;
		
		public fcKalenderZeitraum() => root = this;
		
		public fcKalenderZeitraum(IfcKalenderZeitraum alternateRoot) => root = alternateRoot;

	
		/// <summary>
		/// Starts the cell with the given number on the given date. The decimal is cast to long,
		/// which drops any fraction, so 3.7 selects cell 3. A number outside 1 to 42, including 0
		/// or a negative number, matches no case and changes nothing. Always returns 0.
		/// </summary>
		public virtual SalDecimal InitTag(SalDecimal nNumme_p, SalDate dTag_p)
		{
			SalDecimal InitTag_r = (SalDecimal)(new decimal(0L));
			switch ((long)(decimal)nNumme_p)
			{
				case 1L :
					cTag1_i.Init(dTag_p);
					break;
				case 2L :
					cTag2_i.Init(dTag_p);
					break;
				case 3L :
					cTag3_i.Init(dTag_p);
					break;
				case 4L :
					cTag4_i.Init(dTag_p);
					break;
				case 5L :
					cTag5_i.Init(dTag_p);
					break;
				case 6L :
					cTag6_i.Init(dTag_p);
					break;
				case 7L :
					cTag7_i.Init(dTag_p);
					break;
				case 8L :
					cTag8_i.Init(dTag_p);
					break;
				case 9L :
					cTag9_i.Init(dTag_p);
					break;
				case 10L :
					cTag10_i.Init(dTag_p);
					break;
				case 11L :
					cTag11_i.Init(dTag_p);
					break;
				case 12L :
					cTag12_i.Init(dTag_p);
					break;
				case 13L :
					cTag13_i.Init(dTag_p);
					break;
				case 14L :
					cTag14_i.Init(dTag_p);
					break;
				case 15L :
					cTag15_i.Init(dTag_p);
					break;
				case 16L :
					cTag16_i.Init(dTag_p);
					break;
				case 17L :
					cTag17_i.Init(dTag_p);
					break;
				case 18L :
					cTag18_i.Init(dTag_p);
					break;
				case 19L :
					cTag19_i.Init(dTag_p);
					break;
				case 20L :
					cTag20_i.Init(dTag_p);
					break;
				case 21L :
					cTag21_i.Init(dTag_p);
					break;
				case 22L :
					cTag22_i.Init(dTag_p);
					break;
				case 23L :
					cTag23_i.Init(dTag_p);
					break;
				case 24L :
					cTag24_i.Init(dTag_p);
					break;
				case 25L :
					cTag25_i.Init(dTag_p);
					break;
				case 26L :
					cTag26_i.Init(dTag_p);
					break;
				case 27L :
					cTag27_i.Init(dTag_p);
					break;
				case 28L :
					cTag28_i.Init(dTag_p);
					break;
				case 29L :
					cTag29_i.Init(dTag_p);
					break;
				case 30L :
					cTag30_i.Init(dTag_p);
					break;
				case 31L :
					cTag31_i.Init(dTag_p);
					break;
				case 32L :
					cTag32_i.Init(dTag_p);
					break;
				case 33L :
					cTag33_i.Init(dTag_p);
					break;
				case 34L :
					cTag34_i.Init(dTag_p);
					break;
				case 35L :
					cTag35_i.Init(dTag_p);
					break;
				case 36L :
					cTag36_i.Init(dTag_p);
					break;
				case 37L :
					cTag37_i.Init(dTag_p);
					break;
				case 38L :
					cTag38_i.Init(dTag_p);
					break;
				case 39L :
					cTag39_i.Init(dTag_p);
					break;
				case 40L :
					cTag40_i.Init(dTag_p);
					break;
				case 41L :
					cTag41_i.Init(dTag_p);
					break;
				case 42L :
					cTag42_i.Init(dTag_p);
					break;
			}
			return InitTag_r;
		}
		
		
		/// <summary>
		/// Hides the cell with the given number, using the same number mapping as InitTag:
		/// fractions are dropped and numbers outside 1 to 42 do nothing. Always returns 0.
		/// </summary>
		public virtual SalDecimal HideTag(SalDecimal nNumme_p)
		{
			SalDecimal HideTag_r = (SalDecimal)(new decimal(0L));
			switch ((long)(decimal)nNumme_p)
			{
				case 1L :
					cTag1_i.Hide();
					break;
				case 2L :
					cTag2_i.Hide();
					break;
				case 3L :
					cTag3_i.Hide();
					break;
				case 4L :
					cTag4_i.Hide();
					break;
				case 5L :
					cTag5_i.Hide();
					break;
				case 6L :
					cTag6_i.Hide();
					break;
				case 7L :
					cTag7_i.Hide();
					break;
				case 8L :
					cTag8_i.Hide();
					break;
				case 9L :
					cTag9_i.Hide();
					break;
				case 10L :
					cTag10_i.Hide();
					break;
				case 11L :
					cTag11_i.Hide();
					break;
				case 12L :
					cTag12_i.Hide();
					break;
				case 13L :
					cTag13_i.Hide();
					break;
				case 14L :
					cTag14_i.Hide();
					break;
				case 15L :
					cTag15_i.Hide();
					break;
				case 16L :
					cTag16_i.Hide();
					break;
				case 17L :
					cTag17_i.Hide();
					break;
				case 18L :
					cTag18_i.Hide();
					break;
				case 19L :
					cTag19_i.Hide();
					break;
				case 20L :
					cTag20_i.Hide();
					break;
				case 21L :
					cTag21_i.Hide();
					break;
				case 22L :
					cTag22_i.Hide();
					break;
				case 23L :
					cTag23_i.Hide();
					break;
				case 24L :
					cTag24_i.Hide();
					break;
				case 25L :
					cTag25_i.Hide();
					break;
				case 26L :
					cTag26_i.Hide();
					break;
				case 27L :
					cTag27_i.Hide();
					break;
				case 28L :
					cTag28_i.Hide();
					break;
				case 29L :
					cTag29_i.Hide();
					break;
				case 30L :
					cTag30_i.Hide();
					break;
				case 31L :
					cTag31_i.Hide();
					break;
				case 32L :
					cTag32_i.Hide();
					break;
				case 33L :
					cTag33_i.Hide();
					break;
				case 34L :
					cTag34_i.Hide();
					break;
				case 35L :
					cTag35_i.Hide();
					break;
				case 36L :
					cTag36_i.Hide();
					break;
				case 37L :
					cTag37_i.Hide();
					break;
				case 38L :
					cTag38_i.Hide();
					break;
				case 39L :
					cTag39_i.Hide();
					break;
				case 40L :
					cTag40_i.Hide();
					break;
				case 41L :
					cTag41_i.Hide();
					break;
				case 42L :
					cTag42_i.Hide();
					break;
			}
			return HideTag_r;
		}
	}
}
