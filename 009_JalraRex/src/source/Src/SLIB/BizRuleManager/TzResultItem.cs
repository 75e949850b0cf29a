using System;
using IxtaVik;

namespace JalraRex
{
	/// <summary>داده نتیجه</summary>
	internal class TzResultItem : IComparable<TzResultItem>
	{
		/// <summary>مجموع مبالغ بدهکار</summary>
		private decimal m_amountDebit;

		/// <summary>مجموع مبالغ بستانکار</summary>
		private decimal m_amountCredit;

		/// <summary>شماره سال مالی</summary>
		private int m_fiscalYearFID;

		/// <summary>تاریخ سال مالی</summary>
		private DateTime m_dateFrom  = DateTime.MinValue;

		/// <summary>شماره حساب نتیجه</summary>
		private int m_resultAccontFID;

		/// <summary>
		/// سازنده
		/// </summary>
		/// <param name="data">داده</param>
		internal TzResultItem(IData data)
		{
			//شماره سال مالی
			m_fiscalYearFID = data.FiscalYearFID;
			
			//لدهکار
			m_amountDebit = data.ChangedAmountDebit;
			
			//مجموع مجموع مبالغ بستانکار
			m_amountCredit = data.ChangedAmountCredit;
		}//TzResultItem

		/// <summary>
		/// افزودن داده
		/// </summary>
		/// <param name="data">داده</param>
		internal void  AddData(IData data)
		{
			//محاسبه مجموع مبالغ بدهکار
			m_amountDebit += data.ChangedAmountDebit;
			
			//محاسبه مجموع مبالغ بستانکار
			m_amountCredit += data.ChangedAmountCredit;
		}//AddData

		/// <summary>
		/// شماره سال مالی
		/// </summary>
		internal int FiscalYearFID
		{
			get
			{
				return m_fiscalYearFID;
			}//get
		}//FiscalYearFID

		/// <summary>
		/// مجموع مبالغ بدهکار
		/// </summary>
		internal decimal AmountDebit
		{
			get
			{
				return m_amountDebit;
			}//get
		}//AmountDebit

		/// <summary>
		/// مجموع مبالغ بستانکار
		/// </summary>
		internal decimal AmountCredit
		{
			get
			{
				return m_amountCredit;
			}//get
		}//AmountCredit

		/// <summary>
		/// تاریخ سال مالی
		/// </summary>
		internal DateTime DateFrom
		{
			get
			{
				return m_dateFrom;
			}//get

			set
			{
				m_dateFrom = value;
			}//set
		}//DateFrom

		/// <summary>
		/// شماره حساب نتیجه
		/// </summary>
		internal int ResultAccountFID
		{
			get
			{
				return m_resultAccontFID;
			}//get

			set
			{
				m_resultAccontFID = value;
			}//set
		}//ResultAccountFID

		/// <summary>
		/// نشانگر قابل بروزرسانی
		/// </summary>
		internal bool Updatable
		{
			get
			{
				return !(AmountDebit == 0 && AmountCredit == 0);
			}//get
		}//Ubdatable

		/// <summary>
		/// تصحیح تسلسل
		/// </summary>
		/// <param name="item">داده</param>
		internal void FixSequence(TzResultItem item)
		{
			//بررسی تاریخ سال مالی
			if(item.DateFrom < DateFrom)
			{
				//تصحیح مبلغ بستانکار
				m_amountCredit -= item.AmountCredit;
				
				//تصحیح مبلغ بدهکار
				m_amountDebit -= item.AmountDebit;
			}//if
		}//FixSequence

		/// <summary>
		/// مقایسه کردن
		/// </summary>
		/// <param name="other">داده برای مقایسه</param>
		/// <returns></returns>
		public int CompareTo(TzResultItem other)
		{
			//ممقایسه تاریخ
			return this.DateFrom.CompareTo(other.DateFrom);
		}//CompareTo
	}//TzResultItem
}//JalraRex
