/*
 * Resolves date joker texts into concrete date strings relative to a current date and a fiscal
 * year. TzDateStringJokerManager builds its joker table from TzDateStringJoker attributes on the
 * TzDateStringJokerType enum fields. It finds each bracketed part of the input and lets every
 * joker record the piece of that part it matches. Only then does it replace those pieces with
 * computed values, because day and year output depend on the other jokers' values. Each joker
 * subclass parses its piece (symbol, offsets, < and > fiscal-year markers) in GetValue and formats
 * it in OnGetStringValue. TzDateTimeJockerManager wraps this for callers that need a DateTime,
 * using today and parsing with de-CH conventions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Text.RegularExpressions;

namespace IxtaVik
{
    #region Manager

    public class TzDateStringJokerManager
    {
        /// <summary>
        /// Fiscal-year bounds and the reference date from which default, &lt; and &gt; values are
        /// taken; the constructor overwrites all three.
        /// </summary>
        private DateTime m_beginFY = DateTime.Now;
        private DateTime m_endFY = DateTime.Now;
        private DateTime m_currentDate = DateTime.Now;
        
        public DateTime EndFY { get { return m_endFY; } }
        public DateTime BeginFY { get { return m_beginFY; } }
        public DateTime CurrentDate { get { return m_currentDate; } set { m_currentDate = value; } }
        /// <summary>
        /// Builds a date from possibly out-of-range parts. Day is clamped to 1..28 and month to
        /// 1..12 so the DateTime constructor accepts them, then the overflow is added back, days
        /// first and months second. Examples: (31, 2, 2023) starts at 28.02.2023 and adds 3 days,
        /// giving 03.03.2023; (0, 3, 2024) gives 01.03.2024 minus one day, 29.02.2024; (1, 13,
        /// 2024) gives 01.12.2024 plus one month, 01.01.2025. The year argument is used unchanged.
        /// </summary>
        public DateTime GetCorrectDate(int day, int month, int year)
        {
            int diffDay = 0;
            int diffMonth = 0;
            int diffYear = 0;

            if (day <= 0)
            {
                diffDay = day - 1;
                day = 1;
            }
            else if (day > 28)
            {
                diffDay = day - 28;
                day = 28;
            }

            if (month > 12)
            {
                diffMonth = month - 12;
                month = 12;
            }
            else if (month < 1)
            {
                diffMonth = month - 1;
                month = 1;
            }

            DateTime date = new DateTime(year, month, day);
            date = date.AddDays(diffDay);
            date = date.AddMonths(diffMonth);
            date = date.AddYears(diffYear);

            return date;
        }

        /// <summary>
        /// Holds one joker per enum value that carries a TzDateStringJoker attribute, keyed by that
        /// value; subclasses look up the Day, Month and Year entries directly.
        /// </summary>
        private Dictionary<TzDateStringJokerType, TzDateStringJoker> m_jokerList = null;
        public Dictionary<TzDateStringJokerType, TzDateStringJoker> JokerList
        {
            get
            {
                return m_jokerList;
            }
            set
            {
                m_jokerList = value;
            }

        }

        public TzDateStringJokerManager(DateTime beginFY, DateTime endFY, DateTime currentDate)
        {
            m_jokerList = new Dictionary<TzDateStringJokerType, TzDateStringJoker>();

            m_beginFY = beginFY;
            m_endFY = endFY;
            m_currentDate = currentDate;

            // Enum values without the attribute are skipped, so JokerList holds only jokers
            // declared on the enum.
            foreach (TzDateStringJokerType enumer in Enum.GetValues(typeof(TzDateStringJokerType)))
            {
                TzDateStringJoker joker = GetAttribute(enumer, typeof(TzDateStringJoker)) as TzDateStringJoker;

                if (joker != null)
                {
                    m_jokerList.Add(enumer, joker);
                }
            }
        }

        private const string jokerOpenBracket = @"\[";
        private const string jokerCloseBracket = @"\]";
        private const string jokerSeparator = @"[ .:\\/]*";
        private const string dateJokerstringRexExp = @"\[.*?\]";

        /// <summary>
        /// Each lazily matched bracketed part, e.g. [m] and [yyyy-1] in 01.[m].[yyyy-1], is
        /// evaluated on its own, and text outside brackets is kept. With today in March 2024 that
        /// input becomes 01.03.2023.
        /// </summary>
        public string GetString(string inputString)
        {
            Regex regRule = new Regex(dateJokerstringRexExp, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
            return regRule.Replace(inputString, new MatchEvaluator(ReplaceDateJoker));
        }

        /// <summary>
        /// Tells the MatchEvaluator callbacks which joker is being processed; it must be set before
        /// each Replace call that uses them.
        /// </summary>
        TzDateStringJokerType m_currentJokerType;
        private string ReplaceDateJoker(Match match)
        {
            string result = match.Value;

            if (match.Success)
            {
                // The first pass only records. Every joker's CurrentString is reset for this
                // bracket and set to the text its pattern matches there, with the last match
                // winning, and the Replace result is discarded. A joker absent from the bracket
                // keeps an empty string and so falls back to the current date in GetValue.
                foreach (TzDateStringJoker joker in JokerList.Values)
                {
                    joker.CurrentString = string.Empty;
                    joker.Parent = this;
                    m_currentJokerType = joker.Type;

                    Regex registerTempRegRule = new Regex(joker.RegExString);
                    registerTempRegRule.Replace(match.Value, new MatchEvaluator(RegisterCurrentDate));
                }

                // The second pass replaces only after all pieces are known: the day joker reads
                // the month and year jokers, and the year joker reads day and month, when
                // computing output.
                foreach (TzDateStringJoker joker in JokerList.Values)
                {
                    m_currentJokerType = joker.Type;

                    Regex replaceRegRule = new Regex(joker.RegExString);
                    result = replaceRegRule.Replace(result, new MatchEvaluator(ReplaceCurrentDate));
                }
            }

            // Bracket characters are removed, leaving only the resolved text.
            return result.Replace("[", string.Empty).Replace("]", string.Empty);
        }
        private string RegisterCurrentDate(Match match)
        {
            if (match.Success)
            {
                JokerList[m_currentJokerType].CurrentString = match.Value;
            }

            return match.Value;
        }
        private string ReplaceCurrentDate(Match match)
        {
            if (match.Success)
            {
                return JokerList[m_currentJokerType].GetString();
            }

            return match.Value;
        }
        /// <summary>
        /// Reads an attribute of the given type from the enum field named like the value; yields
        /// null when no such field exists or the attribute is absent.
        /// </summary>
        public static Attribute GetAttribute(Enum enumField, Type attributType)
        {
            MemberInfo memberInfo = enumField.GetType().GetField(enumField.ToString());

            if (memberInfo != null && Attribute.IsDefined(memberInfo, attributType))
            {
                return Attribute.GetCustomAttribute(memberInfo, attributType);
            }

            return null;
        }
    }

    /// <summary>
    /// Datum aus einem Joker-Text (z.B. "[<D.M.Y]" oder "01.[M].[Y-1]") im Geschäftsjahr beginFY..endFY, bezogen auf heute
    /// </summary>
    public class TzDateTimeJockerManager
    {
        public DateTime BeginFYDate { get; set; }
        public DateTime EndFYDate { get; set; }

        public TzDateTimeJockerManager(DateTime beginFY, DateTime endFY)
        {
            BeginFYDate = beginFY;
            EndFYDate = endFY;
        }

        /// <summary>
        /// Returns false with DateTime.MinValue for null or empty input; otherwise returns whether
        /// the resolved text parses, with date holding the parsed value.
        /// </summary>
        public bool GetDate(string jokerString, out DateTime date)
        {
            date = DateTime.MinValue;
            if (string.IsNullOrEmpty(jokerString))
                return false;
            // Tag/Monat/Jahr nur mit ihren Zeichen, ohne Buchstaben ("</</<", ">/>/>", wie 009 TzMultiAmountReport sie schreibt)
            string[] parts = jokerString.Trim('[', ']').Split('/', '.');
            // Example: </</< splits into three < parts and becomes [<d.<m.<yyyy], i.e. the
            // fiscal-year begin; >/>/> gives the fiscal-year end.
            if (parts.Length == 3 && !Regex.IsMatch(jokerString, "[A-Za-z0-9]") && Regex.IsMatch(jokerString, "[<>]"))
                jokerString = "[" + parts[0] + "d." + parts[1] + "m." + parts[2] + "yyyy]";
            // Text without brackets is wrapped so the whole string is one joker part, e.g.
            // d.m.yyyy becomes [d.m.yyyy] and resolves to today.
            string text = new TzDateStringJokerManager(BeginFYDate, EndFYDate, DateTime.Today).GetString(jokerString.Contains("[") ? jokerString : "[" + jokerString + "]");
            // With BeginFY 01.04.2024, [<d.<m.<yyyy] resolves to 1.04.2024, which parses as 1
            // April 2024.
            return DateTime.TryParse(text, System.Globalization.CultureInfo.GetCultureInfo("de-CH"), System.Globalization.DateTimeStyles.None, out date);
        }
    }

    #endregion <Manager>

    /// <summary>
    /// Base of the day, month, year, week and quarter jokers, applied as attributes on
    /// TzDateStringJokerType values. CurrentString and Parent are set by the manager before
    /// GetValue or GetString runs, and subclasses read the current date and fiscal year through
    /// Parent.
    /// </summary>
    public abstract class TzDateStringJoker : System.Attribute
    {
        private string m_currentString = string.Empty;
        private TzDateStringJokerManager m_parent = null;

        public string CurrentString { get { return m_currentString; } set { m_currentString = value; } }
        public TzDateStringJokerManager Parent { get { return m_parent; } set { m_parent = value; } }

        /// <summary>
        /// Optional operators around the symbol: any mix of + - &lt; &gt; before it, and &lt; &gt;
        /// + - followed by an optional number after it.
        /// </summary>
        public virtual string PrefixString { get { return @"[\+\-<>]*"; } }
        public virtual string SuffixString { get { return @"[<>\+\-]*\d*"; } }
        public virtual string RegExString
        {
            get
            {
                // For the day joker this yields a group named Day matching pieces such as d, <d or
                // dd+3.
                return @"(?<" + this.Type.ToString() + ">" + PrefixString + this.CustomRegExString + SuffixString + ")";
            }
        }
        private string CustomRegExString
        {
            get
            {
                return this.CustomSymbol + "{" + MinSymbolCount.ToString() + "," + MaxSymbolCount.ToString() + "}";
            }
        }

        /// <summary>
        /// Number of symbol characters seen by the last GetValue call; GetString passes it to
        /// OnGetStringValue to choose the output format.
        /// </summary>
        private int m_customSymbolsCount = 0;

        protected abstract string CustomSymbol { get;}
        protected abstract int MinSymbolCount { get;}
        protected abstract int MaxSymbolCount { get;}

        protected virtual string OnGetStringValue(int value, int sumbolCount)
        {
            return value.ToString();
        }
        /// <summary>
        /// GetValue must run first, because it sets m_customSymbolsCount.
        /// </summary>
        public string GetString()
        {
            int resultValue = GetValue();

            return OnGetStringValue(resultValue, m_customSymbolsCount);
        }

        protected abstract int GetMinimumValue();
        protected abstract int GetMaximumValue();

        protected abstract int GetMinimumFYValue();
        protected abstract int GetMaximumFYValue();

        protected abstract int GetDefaultValue();

        public abstract TzDateStringJokerType Type{ get;}
        
        /// <summary>
        /// Parses CurrentString with spaces removed. The start value is the default, the current
        /// date part. A leading + or - replaces it with the absolute maximum or minimum, and any
        /// &lt; or &gt; replaces it with the fiscal-year end or begin value. Digits build numbers;
        /// a later - makes following numbers negative until a later + resets it, and all numbers
        /// are added to the start value. With today 15.03.2024: m-1 gives 2, yyyy+1 gives 2025, -d
        /// gives 1, dd-2+5 gives 18.
        /// </summary>
        public int GetValue()
        {
            this.m_customSymbolsCount = 0;

            string resultstring = this.CurrentString.Replace(" ", string.Empty);

            List<int> list = new List<int>();
            bool isMinus = false;
            int? tempValue = null;
            bool isFirstChar = true;
            int result = GetDefaultValue();
            foreach (char c in resultstring)
            {
                switch (c.ToString())
                {
                    case ">":
                        if (tempValue.HasValue)
                        {
                            list.Add(isMinus ? -1 * tempValue.Value : tempValue.Value);
                        }
                        tempValue = null;
                        // A > or < resets the start value wherever it appears, so in yyyy+1> the
                        // start becomes the fiscal-year end year before the +1 is added.
                        result = GetMaximumFYValue();
                        break;
                    case "<":
                        if (tempValue.HasValue)
                        {
                            list.Add(isMinus ? -1 * tempValue.Value : tempValue.Value);
                        }
                        tempValue = null;
                        result = GetMinimumFYValue();
                        break;
                    case "+":
                        // Only as the first character does + choose the maximum; elsewhere it
                        // closes the pending number and switches back to adding.
                        if (isFirstChar)
                        {
                            result = GetMaximumValue();
                        }
                        else
                        {
                            if (tempValue.HasValue)
                            {
                                list.Add(isMinus ? -1 * tempValue.Value : tempValue.Value);
                            }
                            tempValue = null;
                            isMinus = false;
                        }
                        break;
                    case "-":

                        if (isFirstChar)
                        {
                            result = GetMinimumValue();
                        }
                        else
                        {
                            if (tempValue.HasValue)
                            {
                                list.Add(isMinus ? -1 * tempValue.Value : tempValue.Value);
                            }
                            tempValue = null;
                            isMinus = true;
                        }

                        break;
                    default:
                        if (c.ToString() == this.CustomSymbol)
                        {
                            if (tempValue.HasValue)
                            {
                                list.Add(isMinus ? -1 * tempValue.Value : tempValue.Value);
                            }
                            tempValue = null;
                            m_customSymbolsCount++;
                        }
                        else
                        {
                            int tryOut;
                            if (int.TryParse(c.ToString(), out tryOut))
                            {
                                if (!tempValue.HasValue)
                                {
                                    tempValue = tryOut;
                                }
                                else
                                {
                                    // Consecutive digits are concatenated, e.g. 1 then 2 gives 12;
                                    // a run beyond the int range makes int.Parse throw
                                    // OverflowException.
                                    tempValue = int.Parse(tempValue.ToString() + tryOut.ToString());
                                }
                            }
                            else
                            {
                                // Any other character, such as a separator, ends the pending
                                // number without changing the sign.
                                if (tempValue.HasValue)
                                {
                                    list.Add(isMinus ? -1 * tempValue.Value : tempValue.Value);
                                }
                                tempValue = null;
                            }
                        }

                        break;
                }

                isFirstChar = false;
            }

            if (tempValue.HasValue)
                list.Add(isMinus ? -1 * tempValue.Value : tempValue.Value);

            foreach (int val in list)
            {
                result += val;
            }

            return result;
        }
    }
    /// <summary>
    /// Day joker, symbol d, one or two of them. Its maximum and its output depend on the month and
    /// year jokers of the same bracket, read through Parent.JokerList.
    /// </summary>
    public class TzDayStringJoker : TzDateStringJoker
    {
        public override TzDateStringJokerType Type
        {
            get { return TzDateStringJokerType.Day; }
        }
        protected override string CustomSymbol
        {
            get { return "d"; }
        }
        protected override int MinSymbolCount
        {
            get { return 1; }
        }
        protected override int MaxSymbolCount
        {
            get { return 2; }
        }
        protected override int GetDefaultValue()
        {
            return Parent.CurrentDate.Day;
        }
        protected override int GetMinimumValue()
        {
            return 1;
        }
        /// <summary>
        /// Last day of the resolved month: the first day of the next month minus one day. Month 2
        /// of 2024 gives 01.03.2024 minus 1, i.e. 29; month 12 becomes month 13, i.e. 01.01 of the
        /// next year, minus one day, 31.
        /// </summary>
        protected override int GetMaximumValue()
        {
            int monthValue = Parent.JokerList[TzDateStringJokerType.Month].GetValue();
            int yearValue = Parent.JokerList[TzDateStringJokerType.Year].GetValue();

            DateTime date = Parent.GetCorrectDate(1, monthValue + 1, yearValue);
            date = date.AddDays(-1);

            return date.Day;
        }
        /// <summary>
        /// Normalises the day through GetCorrectDate, so an overflowing or zero day wraps: day 31
        /// with month 4 of 2024 becomes 01.05.2024 and prints as 1. Only the day number is written,
        /// without a leading zero.
        /// </summary>
        protected override string OnGetStringValue(int value, int sumbolCount)
        {
            int monthValue = Parent.JokerList[TzDateStringJokerType.Month].GetValue();
            int yearValue = Parent.JokerList[TzDateStringJokerType.Year].GetValue();

            DateTime date = Parent.GetCorrectDate(value, monthValue, yearValue);

            value = date.Day;

            return base.OnGetStringValue(value, sumbolCount);
        }
        protected override int GetMinimumFYValue()
        {
            return Parent.BeginFY.Day;
        }
        protected override int GetMaximumFYValue()
        {
            return Parent.EndFY.Day;
        }
    }
    /// <summary>
    /// Month joker, symbol m, one to three of them; the symbol count picks the output format.
    /// </summary>
    public class TzMonthStringJoker : TzDateStringJoker
    {
        public override TzDateStringJokerType Type { get { return TzDateStringJokerType.Month; } }
        protected override string CustomSymbol { get { return "m"; } }
        protected override int MinSymbolCount { get { return 1; } }
        protected override int MaxSymbolCount { get { return 3; } }

        protected override int GetDefaultValue()
        {
            return Parent.CurrentDate.Month;
        }
        protected override int GetMinimumValue()
        {
            return 1;
        }
        protected override int GetMaximumValue()
        {
            return 12;
        }
        protected override int GetMinimumFYValue()
        {
            return Parent.BeginFY.Month;
        }
        protected override int GetMaximumFYValue()
        {
            return Parent.EndFY.Month;
        }
        protected override string OnGetStringValue(int value, int sumbolCount)
        {
            // Wraps any value into 1..12, negative ones included: 0 gives 12, 13 gives 1, -13
            // gives 11.
            value = (((value - 1) % 12) + 12) % 12 + 1;

            // One m prints two digits (03), two m print the shortMonthName output of
            // TzLocalization.GetEnumText, and three m print the text that GetEnumText returns for
            // that month.
            switch (sumbolCount)
            {
                case 1:

                    DateTime date = Parent.CurrentDate;
                    date = new DateTime(date.Year, value, 1);

                    return date.ToString("MM");

                case 2:

                    string shortMonthName;
                    bool isOutOfRange;
                    TzLocalization.GetEnumText((TzMonths)value, out shortMonthName, out isOutOfRange, false);
                    return shortMonthName;

                case 3:
                    
                    return TzLocalization.GetEnumText((TzMonths)value, false);

                default:
                    return base.OnGetStringValue(value, sumbolCount);
            }
        }
    }
    /// <summary>
    /// Year joker, symbol y, two to four of them; here a leading + or - picks the fiscal-year end
    /// or begin year, just as &gt; and &lt; do.
    /// </summary>
    public class TzYearStringJoker : TzDateStringJoker
    {
        public override TzDateStringJokerType Type
        {
            get { return TzDateStringJokerType.Year; }
        }
        protected override string CustomSymbol
        {
            get { return "y"; }
        }
        protected override int MinSymbolCount
        {
            get { return 2; }
        }
        protected override int MaxSymbolCount
        {
            get { return 4; }
        }

        protected override int GetDefaultValue()
        {
            return Parent.CurrentDate.Year;
        }
        protected override int GetMinimumValue()
        {
            return Parent.BeginFY.Year;
        }
        protected override int GetMaximumValue()
        {
            return Parent.EndFY.Year;
        }
        protected override int GetMinimumFYValue()
        {
            return Parent.BeginFY.Year;
        }
        protected override int GetMaximumFYValue()
        {
            return Parent.EndFY.Year;
        }
        /// <summary>
        /// Recomputes the year through GetCorrectDate with the day and month jokers, so a month
        /// offset past December carries into the year. In December 2024, [m+1.yyyy] gives month 13,
        /// which prints as 01, and the year prints as 2025.
        /// </summary>
        protected override string OnGetStringValue(int value, int sumbolCount)
        {
            int dayValue = Parent.JokerList[TzDateStringJokerType.Day].GetValue();
            int monthValue = Parent.JokerList[TzDateStringJokerType.Month].GetValue();

            DateTime date = Parent.GetCorrectDate(dayValue, monthValue, value);

            value = date.Year;

            // Two y print two digits, three or four print four; the DateTime built here serves
            // only to format the year.
            switch (sumbolCount)
            {
                case 1:
                case 2:
                    date = Parent.CurrentDate;
                    date = new DateTime(value, date.Month, 1);

                    return date.ToString("yy");

                default:
                    date = Parent.CurrentDate;
                    date = new DateTime(value, date.Month, 1);

                    return date.ToString("yyyy");
            }
        }
    }
    /// <summary>
    /// Week joker, symbol w, exactly one, counting weeks from the fiscal-year begin.
    /// </summary>
    public class TzWeekStringJoker : TzDateStringJoker
    {
        public override TzDateStringJokerType Type
        {
            get { return TzDateStringJokerType.Week; }
        }
        protected override string CustomSymbol
        {
            get { return "w"; }
        }
        protected override int MinSymbolCount
        {
            get { return 1; }
        }
        protected override int MaxSymbolCount
        {
            get { return 1; }
        }

        protected override int GetDefaultValue()
        {
            return this.GetWeek(Parent.CurrentDate);
        }
        protected override int GetMinimumValue()
        {
            return this.GetWeek(Parent.BeginFY);
        }
        protected override int GetMaximumValue()
        {
            return this.GetWeek(Parent.EndFY);
        }
        protected override int GetMinimumFYValue()
        {
            return this.GetWeek(Parent.BeginFY);
        }
        protected override int GetMaximumFYValue()
        {
            return this.GetWeek(Parent.EndFY);
        }

        /// <summary>
        /// Week 1 covers the first seven days from BeginFY, week 2 the next seven, and so on; dates
        /// before BeginFY give 0. Example: BeginFY 01.04.2024 and date 15.04.2024 are 14 days
        /// apart, and 14 / 7 + 1 = 3.
        /// </summary>
        private int GetWeek(DateTime date)
        {
            TimeSpan sp = date.Subtract(Parent.BeginFY);

            int wDays = sp.Days;
            int wMonths = (date.Year - Parent.BeginFY.Year) * 12 + (date.Month - Parent.BeginFY.Month);
            if (wMonths > 0)
            {
                if (date.Day < Parent.BeginFY.Day)
                {
                    wMonths--;
                }
            }


            int weeks = 0;

            // wDays + 1 > 0 holds exactly when wDays is zero or more.
            if ((wDays + 1) > 0)
            {
                weeks = wDays / (7);
                weeks++;
            }
            else
            {
                return 0;
            }

            return weeks;
        }
    }
    /// <summary>
    /// Quarter joker, symbol q, exactly one, counting three-month blocks from the fiscal-year
    /// begin.
    /// </summary>
    public class TzQuarterStringJoker : TzDateStringJoker
    {
        public override TzDateStringJokerType Type
        {
            get { return TzDateStringJokerType.Quarter; }
        }
        protected override string CustomSymbol
        {
            get { return "q"; }
        }
        protected override int MinSymbolCount
        {
            get { return 1; }
        }
        protected override int MaxSymbolCount
        {
            get { return 1; }
        }

        protected override int GetDefaultValue()
        {
            return this.GetQuarter(Parent.CurrentDate);
        }
        protected override int GetMinimumValue()
        {
            return this.GetQuarter(Parent.BeginFY);
        }
        protected override int GetMaximumValue()
        {
            return this.GetQuarter(Parent.EndFY);
        }
        protected override int GetMinimumFYValue()
        {
            return this.GetQuarter(Parent.BeginFY);
        }
        protected override int GetMaximumFYValue()
        {
            return this.GetQuarter(Parent.EndFY);
        }

        /// <summary>
        /// Counts whole months since BeginFY, one fewer while the day of month has not reached
        /// BeginFY's day, then takes blocks of three. With BeginFY 15.04.2024, date 10.07.2024
        /// gives 3 months minus 1 = 2, quarter 1, and date 15.07.2024 gives 3, quarter 2. Dates
        /// before BeginFY give 0.
        /// </summary>
        private int GetQuarter(DateTime date)
        {
            TimeSpan dif = date.Subtract(Parent.BeginFY);

            int wDays = dif.Days;
            int wMonths = (date.Year - Parent.BeginFY.Year) * 12 + (date.Month - Parent.BeginFY.Month);
            if (wMonths > 0)
            {
                if (date.Day < Parent.BeginFY.Day)
                {
                    wMonths--;
                }
            }

            int quart = 0;

            if ((wDays + 1) > 0)
            {
                quart = wMonths / (3);
                quart++;
            }
            else
            {
                return 0;
            }

            return quart;
        }
    }
}
