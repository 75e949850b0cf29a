using System;
using System.Collections;
using System.Collections.Generic;
using IxtaVik;
using JalraRex.SqlQueries;

namespace JalraRex
{
	/// <summary>تدیر نتایج تراز</summary>
	internal class TzResultManager
	{
		private System.Collections.Generic.List<TzResultItem> m_resultItems;
		private IDBInfo m_dbInfo = null;
		private bool? m_sequenced;

		/// <summary>
		/// سازنده
		/// </summary>
		/// <param name="dbInfo">اطلاعات پایگاه داده</param>
		internal TzResultManager(IDBInfo dbInfo)
		{
			m_dbInfo = dbInfo;
			m_resultItems = new List<TzResultItem>();
		}//TzResultManager

		/// <summary>
		/// ایندکسر نتیجه
		/// </summary>
		/// <param name="fiscalYearFID">شماره سال مالی</param>
		/// <returns></returns>
		internal TzResultItem this[int fiscalYearFID]
		{
			get
			{
				//جستجو برای نتایج سال مالی
				foreach(TzResultItem ri in m_resultItems)
				{
					if(ri.FiscalYearFID == fiscalYearFID)
					{
						return ri;
					}//if
				}//foreach

				//مساوی نال در صورت عدم وجود
				return null;
			}//get
		}//this

		/// <summary>
		/// خورت متوالی
		/// </summary>
		private bool IsSequenced
		{
			get
			{
				return m_sequenced.HasValue && m_sequenced.Value;
			}
		}//IsSequenced

		/// <summary>
		/// بررسی نوع سند
		/// </summary>
		/// <param name="isSequence">متوالی</param>
		/// <returns></returns>
		private bool CheckSequence(bool isSequence)
		{
			if(!m_sequenced.HasValue)
			{
				return (m_sequenced = isSequence).Value;
			}//if

			//بررسی ترکیب سند متوالی و غیرمتوالی
			if(m_sequenced == isSequence)
			{
				return m_sequenced.Value;
			}
			else
			{
				throw new Exception("The result manager cannot contains mixed data (sequenced and not sequenced)");
			}//if
		}//CheckSequence

		/// <summary>
		/// افزودن داده به نتیجه
		/// </summary>
		/// <param name="isSequenced">سند متوالی</param>
		/// <param name="data">داده</param>
		private void AddResultData(bool isSequenced, IData data)
		{
			//بررسی نوع سند متوالی
			CheckSequence(isSequenced);

			//جستجوی نتیجه
			TzResultItem ri = this[data.FiscalYearFID];

			//بررسی وجود
			if(ri == null)
			{
				//افزودن نتیجه جدید
				m_resultItems.Add(new TzResultItem(data));
			}
			else
			{
				//بروزرسانی داده های موجود
				ri.AddData(data);
			}//if
		}//AddResultData

		/// <summary>
		/// تنیم مقادیر
		/// </summary>
		/// <param name="dbm">اداره کننده پایگاه داده</param>
		/// <returns></returns>
		private TzCommandError PrepareAmount(TzDBManager dbm)
		{
			//خظای بدون خطا
			TzCommandError ce =  TzCommandError.cmdErrorNone;

			//نتایج سال های مالی
			IList fiscalYearFIDs = new ArrayList();

			//افزودن شماره سال های مالی
			foreach(TzResultItem ri in m_resultItems)
			{
				fiscalYearFIDs.Add(ri.FiscalYearFID);
			}//foreach

			//دیتاتیبل
			TzDataTable dt = null;

			//افزودن جدول سال مالی
			dbm.Table = TzTable.tblFiscalYear;
            dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.flt_ClientFID | TzFiscalYearFilter.flt_FID | TzFiscalYearFilter.flt_ResultAccountFID | TzFiscalYearFilter.flt_Code;

			//افزودن ضابطه فیلتر
			dbm.Criteria.Add(TzFiscalYearFilter.flt_FID, TzSQLOperator.opIN, fiscalYearFIDs, true);

			//افزودن مرتب سازی
			dbm.Order.Add(TzFiscalYearFilter.flt_Code);

			//لیست سال های مالی
			ce = dbm.dbSelect(out dt);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if
		
			//حلقه داده های سال های مالی
			foreach(TzDataRow dr in dt.Rows)
			{
				//افزودن نتیجه
				TzResultItem ri = this[dr.PKey.IntValue];
				
				//محتوا داده سال مالی
				ri.DateFrom = dr[TzFiscalYearFilter.flt_Code].DateValue;
				
				//شماره حساب نتیجه
				ri.ResultAccountFID = dr[TzFiscalYearFilter.flt_ResultAccountFID].IntValue;
			}//foreach

			//بازچینی نتایج
			m_resultItems.Sort();

			//بررسی کسهته سند
			if(IsSequenced)
			{
				//حلقه پیمایش اطلاعات نتایج
				foreach(TzResultItem ric in m_resultItems)
				{
					//حلقه پیمایش اطلاعات نتایج
					foreach(TzResultItem ri in m_resultItems)
					{
						//تصحیح تجمعی مبالغ
						ri.FixSequence(ric);
					}//foreach
				}//foreach
			}//if

			//بدون خطا
			return TzCommandError.cmdErrorNone;
		}//PrepareAmount

		/// <summary>
		/// افزودن داده به نتیجه
		/// </summary>
		/// <param name="data">داده</param>
		internal void AddData(IData data)
		{
			//افزودن داده نتیجه
			AddResultData(false, data);
		}//AddData

		/// <summary>
		/// افزودن داده متوالی به نتیجه
		/// </summary>
		/// <param name="data">داده</param>
		internal void AddSequenceData(IData data)
		{
			//افزودن داده نتیجه
			AddResultData(true, data);
		}//AddSequenceData

		/// <summary>
		/// بروزرسانی مانده حاب ها
		/// </summary>
		/// <returns></returns>
		internal TzCommandError UpdateBalances()
		{
			//بدون خطا
			if(m_resultItems.Count == 0)
			{
				return TzCommandError.cmdErrorNone;
			}//if

			//ایجاد اداره کننده پایگاه داده
			TzDBManager dbm = new TzDBManager(m_dbInfo, false);

			//تنظیم مبالغ اطلاعات نتیجه
			TzCommandError ce = PrepareAmount(dbm);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if

			//افزودن نتایج
			foreach(TzResultItem ri in m_resultItems)
			{
				//بررسی قابل روزرسانی  بودن
				if(ri.Updatable)
				{
					//بروزرسانی مانده نتیجه
					ce = ResultBalance.dbUpdateResultBalance(dbm, ri);

					//بررسی خطا
					if(ce != TzCommandError.cmdErrorNone)
					{
						return ce;
					}//if
				}//if
			}//foreach

			//بدون خطا
			return TzCommandError.cmdErrorNone;
		}//UpdateBalances

		/// <summary>
		/// دریافت مجموع مبالغ معین و بستانکار
		/// </summary>
		/// <param name="dbInfo">اطلاعات پایگاه داده</param>
		/// <param name="clientID">شماره موسسه</param>
		/// <param name="fiscalYearID">شماره سال مالی</param>
		/// <param name="debitAmount">مبلغ بدهکار سال مالی</param>
		/// <param name="creditAmount">مبلغ بستانکار سال مالی</param>
		/// <returns></returns>
		private static TzCommandError GetResultDebitCreditAmount(IDBInfo dbInfo, int clientID, int fiscalYearID, out decimal debitAmount, out decimal creditAmount)
		{
			//بازگذاری جبلغ ها
			debitAmount = creditAmount = 0;

			//خطای بدون خطا
			TzCommandError ce = TzCommandError.cmdErrorNone;

			//اداره کننده پایگاه داده
			TzDBManager dbm = new TzDBManager(dbInfo, false);

			//دیتاتیبل
			TzDataTable dt = null;

			//افزودن جدول سال های مالی
			dbm.Table = TzTable.tblFiscalYear;
			
			//افزودن فیلتر انتخاب
			dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.flt_FID;

			//افزودن شماره مشتری
			dbm.Criteria.Add(TzFiscalYearFilter.flt_ClientFID, TzSQLOperator.opEQ, clientID, true); 

			//افزودن مرتب سازی
			dbm.Order.Add(TzFiscalYearFilter.flt_Code);

			//جستجو پایگاه داده
			ce = dbm.dbSelect(out dt);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if

			//شماره سال مالی جاری
			int crntFiscalYearFID = -1;

			//شماره سال مالی قبلی
			int prevFiscalYearFID = -1;

			//حلقه پیمایش نتایج سال های مالی
			foreach(TzDataRow dr in dt.Rows)
			{
				//بررسو یکی بودن سال های مالی
				if(dr.PKey.IntValue == fiscalYearID)
				{
					//پایان حلقه
					break;
				}//if

				//نگهداری مقدار قبلی
				prevFiscalYearFID = crntFiscalYearFID;

				//نگهداری مقدار سال مالی جاری
				crntFiscalYearFID = dr.PKey.IntValue;
			}//foreach

			if(crntFiscalYearFID == -1)
			{
				//بدون خطا
				return TzCommandError.cmdErrorNone;
			}//if

			//جمع بدهکار سال مالی جاری
			decimal crntResultSumDebit = 0;

			//جمع بستانکار سال مالی جاری
			decimal crntResultSumCredit = 0;
			
			//جستجوی مبالغ از پایگاه داده
			ce = SqlQueries.ResultBalance.dbSelectResultDebitCreditAmount(dbm, crntFiscalYearFID, false, out crntResultSumDebit, out crntResultSumCredit);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if

			//جمع بدهکار سال مالی قبلی
			decimal prevResultSum = 0;
			
			//جمع بستانکار سال مالی قبلی
			decimal prevResultSumDebt = 0;

			//بررسی وجود سال مالی قبلی
			if(prevFiscalYearFID != -1)
			{
				//بررسی مانده سال مالی قبلی
				ce = SqlQueries.ResultBalance.dbSelectResultDebitCreditAmount(dbm, prevFiscalYearFID, false, out prevResultSum, out prevResultSumDebt);

				//بررسی خطا
				if(ce != TzCommandError.cmdErrorNone)
				{
					return ce;
				}//if
			}//if

			//محاسبه مجموع مانده سال مالی جاری
			debitAmount = crntResultSumDebit - prevResultSum;

			//محاسبه مجموع مانده سال مالی جاری
			creditAmount = crntResultSumCredit - prevResultSumDebt;

			//بدون خطا
			return TzCommandError.cmdErrorNone;
		}//GetResultDebitCreditAmount

		/// <summary>
		/// تنظیم شماره حساب نتیجه
		/// </summary>
		/// <param name="dbInfo">اطلاعات پایگاه داده</param>
		/// <param name="fiscalYearID">شماره سال مالی</param>
		/// <param name="resultAccountFID">شماره حساب نتیجه</param>
		/// <returns></returns>
		internal static TzCommandError SetResultAccount(IDBInfo dbInfo, int fiscalYearID, int resultAccountFID)
		{
			//خطای بدون خطا
			TzCommandError ce = TzCommandError.cmdErrorNone;

			//اداره کننده پایگاه داده
			TzDBManager dbm = new TzDBManager(dbInfo, false);

			//دیتاتیبل
			TzDataTable dt = null;

			//افزودن جدول سال مالی
			dbm.Table = TzTable.tblFiscalYear;
			
			//افزودن سطون پرس و جو
			dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.flt_ResultAccountFID | TzFiscalYearFilter.flt_ClientFID;
			
			//افزودن ضابطه پرس و جو
			dbm.Criteria.Add(TzFiscalYearFilter.flt_FID, TzSQLOperator.opEQ, fiscalYearID, true);

			//جستو برای سال مالی
			ce = dbm.dbSelect(out dt);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if

			//بررسی وجود سال مالی
			if(dt.Rows.Count == 0)
			{
				//بدون خطا
				return TzCommandError.cmdErrorNone;
			}//if

			//بررسی مغایرت حساب نتیجه
			if(resultAccountFID != dt.Rows[0][TzFiscalYearFilter.flt_ResultAccountFID].IntValue)
			{
				//مانده بستانکار
				decimal creditBalance;

				//مانده بدهکار
				decimal debitBalance;

				//دریافت مانده
				ce = GetResultDebitCreditAmount(
					dbm.DBInfo,
					dt.Rows[0][TzFiscalYearFilter.flt_ClientFID].IntValue,
					fiscalYearID,
					out debitBalance,
					out creditBalance);

				//بررسی خطا
				if(ce != TzCommandError.cmdErrorNone)
				{
					return ce;
				}//if

				//مغایر با مقدار جدید
				if(dt.Rows[0][TzFiscalYearFilter.flt_ResultAccountFID].IntValue != -1)
				{
					//بروزرسانی مانده حساب نتیجه قبلی
					ce = SqlQueries.ResultBalance.dbUpdateResultBalance(
						dbm,
						debitBalance,
						creditBalance,
						fiscalYearID,
						false,
						true);

					//بررسی خطا
					if(ce != TzCommandError.cmdErrorNone)
					{
						return ce;
					}//if
				}//if
								
				//افزودن جدول سال مالی
				dbm.Table = TzTable.tblFiscalYear;

				//افزودن ستون بروزرسانی
				dbm.UpdFlt = dbm.UpdFlt.Empty | TzFiscalYearFilter.flt_ResultAccountFID;

				//تنظیم شماره حساب نتیجه
				dbm.DataRow[TzFiscalYearFilter.flt_ResultAccountFID].Value = resultAccountFID;

				//افزودن ضابطه بروزرسانی
				dbm.Criteria.Add(TzFiscalYearFilter.flt_FID, TzSQLOperator.opEQ, fiscalYearID, true);

				//بروزرسانی حساب نتیجه
				ce = dbm.dbUpdate();

				//بررسی خطا
				if(ce != TzCommandError.cmdErrorNone)
				{
					return ce;
				}//if

				//بررسی وجود حساب نتیجه
				if(resultAccountFID != -1)
				{
					//بروزرسانی مانده حساب نتیجه
					ce = SqlQueries.ResultBalance.dbUpdateResultBalance(
						dbm,
						debitBalance,
						creditBalance,
						fiscalYearID,
						true,
						true);

					//بررسی خطا
					if(ce != TzCommandError.cmdErrorNone)
					{
						return ce;
					}//if
				}//if
			}//if

			//بدون خطا
			return TzCommandError.cmdErrorNone;
		}//SetResultAccount

		/// <summary>
		/// تنظیم مانده اولیه حساب
		/// </summary>
		/// <param name="dbInfo">اطلاعات پایگاه داده</param>
		/// <param name="accountID">شماره حساب</param>
		/// <param name="startingBalance">مانده اولیه</param>
		/// <returns>خطای بدون خطا</returns>
		internal static TzCommandError SetStartingBalance(IDBInfo dbInfo, int accountID, decimal startingBalance)
		{
			//اجرای متد با فرض عدم دانستن شماره مشتری
			return SetStartingBalance(dbInfo, accountID, startingBalance, -1);
		}//SetStartingBalance

		/// <summary>
		/// تنظیم مانده اولیه حساب
		/// </summary>
		/// <param name="dbInfo">اطلاعات پایگاه داده</param>
		/// <param name="accountID">شماره حساب</param>
		/// <param name="startingBalance">مانده اولیه</param>
		/// <param name="clientFID">شماره مشتری</param>
		/// <returns>خطای بدون خطا</returns>
		internal static TzCommandError SetStartingBalance(IDBInfo dbInfo, int accountID, decimal startingBalance, int clientFID)
		{
			//خطای بدون خطا
			TzCommandError ce = TzCommandError.cmdErrorNone;

			//اداره کننده پایگاه داده
			TzDBManager dbm = new TzDBManager(dbInfo, false);

			//دیتاتیبل
			TzDataTable dt = null;

			//افزودن جدول حسابها
			dbm.Table = TzTable.tblAccount;
			
			//افزوودن ستون های انتخاب
			dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.flt_Type | TzAccountFilter.flt_StartingBalance;
			
			//افزودن ستون های خارجی
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.flt_ClientFID | TzAccountFrnFilter.flt_FirmAccount;
			
			//افزودن ضابطه پرس و جو
			dbm.Criteria.Add(TzAccountFilter.flt_FID, TzSQLOperator.opEQ, accountID, true);

			//پرس و جوی حساب
			ce = dbm.dbSelect(out dt);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if

			//بررسی فاقد شماره مشتری
			if(clientFID == -1)
			{
				//نگهداری مقدار شماره مشتری
				clientFID = dt.Rows[0][TzAccountFrnFilter.flt_ClientFID].IntValue;
			}//if

			//دیتاتیبل سال مالی
			TzDataTable dtfy = null;

			//افزودن جدول سال مالی
			dbm.Table = TzTable.tblFiscalYear;
			
			//افزودن ستون های پرس و جو
			dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.flt_FID | TzFiscalYearFilter.flt_Code;
			
			//افزودن ضابطه پرس و جو
			dbm.Criteria.Add(TzFiscalYearFilter.flt_ClientFID, TzSQLOperator.opEQ, clientFID, true);

			//افزودن ضابطه مرتب سازی
			dbm.Order.Add(TzFiscalYearFilter.flt_Code);

			//پرس و جو سال مالی
			ce = dbm.dbSelect(out dtfy);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if

			//بدون سال مالی
			if(dtfy.Rows.Count == 0)
			{
				//بدون خطا
				return TzCommandError.cmdErrorNone;
			}//if

			//مبلغ بدهکار
			decimal startingBalanceDebit;

			//مبلغ بستانکار
			decimal startingBalanceCredit;

			//محاسبه مانده ها
			GetDebitCreditAmount(
				(TzAccountTypeEnum)dt.Rows[0][TzAccountFilter.flt_Type].IntValue,
				startingBalance,
				out startingBalanceDebit,
				out startingBalanceCredit);

			//مبلغ بدهکار قبلی
			decimal prevStartingBalanceDebit;

			//مبلغ بستانکار قبلی
			decimal prevStartingBalanceCredit;

			//محاسبه مانده ها
			GetDebitCreditAmount(
				(TzAccountTypeEnum)dt.Rows[0][TzAccountFilter.flt_Type].IntValue,
				dt.Rows[0][TzAccountFilter.flt_StartingBalance].DecimalValue,
				out prevStartingBalanceDebit,
				out prevStartingBalanceCredit);

			//محاسبه تغییر مبلغ بدهکار
			decimal dAmount = startingBalanceDebit - prevStartingBalanceDebit;

			//محاسبه تغییرمبلغ بستانکار
			decimal cAmount = startingBalanceCredit - prevStartingBalanceCredit;

			//بروزرسانی مانده حساب
			ce = SqlQueries.ResultBalance.dbUpdateResultBalance(
				dbm,
				dAmount,
				cAmount,
				dtfy.Rows[0][TzFiscalYearFilter.flt_FID].IntValue,
				true,
				false);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if

			//افزودن جدول حسابها
			dbm.Table = TzTable.tblAccount;
				
			//افزودن ستونهای پرس و جو
			dbm.UpdFlt = dbm.UpdFlt.Empty | TzAccountFilter.flt_StartingBalance;

			//تنظیم مبلغ اولیه حساب
			dbm.DataRow[TzAccountFilter.flt_StartingBalance].Value = startingBalance;

			//بررسی حساب سازمانی
			if(dt.Rows[0][TzAccountFrnFilter.flt_FirmAccount].BooleanValue)
			{
				//افزودن ستون بروزرسانی
				dbm.UpdFlt |= TzAccountFilter.flt_StartingBalanceForFirmAccount;

				//تنظیم مبلغ اولیه حساب در حالت سازمانی
				dbm.DataRow[TzAccountFilter.flt_StartingBalanceForFirmAccount].Value = startingBalance;
			}//if
			
			//افزودن ضابطه به پرس و جو
			dbm.Criteria.Add(TzAccountFilter.flt_FID, TzSQLOperator.opEQ, accountID, true); 

			//بروزرسانی حساب
			ce = dbm.dbUpdate();

			//بازگشت نتیجه
			return ce;
		}//SetStartingBalance

		/// <summary>
		/// حذف مانده اولیه
		/// </summary>
		/// <param name="dbInfo">اطلاعات پایگاه داده</param>
		/// <param name="accoundID">شماره حساب</param>
		/// <returns>خطای بدون خطا</returns>
		internal static TzCommandError RemoveAccountStartingBalance(IDBInfo dbInfo, int accoundID)
		{
			//لیست حساب ها
			IList accountIDs = new ArrayList();

			//افزودن شماره حساب
			accountIDs.Add(accoundID);

			//حذف مانده اولیه حساب
			return RemoveAccountStartingBalance(dbInfo, accountIDs);
		}//RemoveAccountStartingBalance

		/// <summary>
		/// حذف مانده اولیه حساب
		/// </summary>
		/// <param name="dbInfo">اطلاعات پایگاه داده</param>
		/// <param name="accoundIDs">شماره های حساب</param>
		/// <returns>خطای بدون خطا</returns>
		internal static TzCommandError RemoveAccountStartingBalance(IDBInfo dbInfo, IList accoundIDs)
		{
			if(accoundIDs.Count == 0)
			{
				return TzCommandError.cmdErrorNone;
			}//if

			//خطای بدون خطا
			TzCommandError ce = TzCommandError.cmdErrorNone;

			//اداره کننده پایگاه داده
			TzDBManager dbm = new TzDBManager(dbInfo, false);

			//دیتاتیبل
			TzDataTable dt = null;

			//افزودن جدول حسابها
			dbm.Table = TzTable.tblAccount;
			
			//افزوودن ستون های انتخاب
			dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.flt_Type | TzAccountFilter.flt_StartingBalance;
			
			//افزودن ستون های خارجی
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.flt_ClientFID ;
			
			//افزودن ضابطه پرس و جو
			dbm.Criteria.Add(TzAccountFilter.flt_FID, TzSQLOperator.opIN, accoundIDs, true);

			//پرس و جوی حساب
			ce = dbm.dbSelect(out dt);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if

			//دیتاتیبل سال مالی
			TzDataTable dtfy = null;

			//افزودن جدول سال مالی
			dbm.Table = TzTable.tblFiscalYear;
			
			//افزودن ستون های پرس و جو
			dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.flt_FID | TzFiscalYearFilter.flt_Code;
			
			//افزودن ضابطه پرس و جو
			dbm.Criteria.Add(TzFiscalYearFilter.flt_ClientFID, TzSQLOperator.opEQ, dt.Rows[0][TzAccountFrnFilter.flt_ClientFID].IntValue, true);

			//افزودن ضابطه مرتب سازی
			dbm.Order.Add(TzFiscalYearFilter.flt_Code);

			//پرس و جو سال مالی
			ce = dbm.dbSelect(out dtfy);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if

			//بدون سال مالی
			if(dtfy.Rows.Count == 0)
			{
				//بدون خطا
				return TzCommandError.cmdErrorNone;
			}//if

			//مجموع تغییر مبلغ بدهکار
			decimal debitTotal = 0;

			//مجموع تغییر مبلغ بستانکار
			decimal creditTotal = 0;

			//مبلغ بدهکار
			decimal startingBalanceDebit;

			//مبلغ بستانکار
			decimal startingBalanceCredit;

			//حلقه پیمایش حساب ها
			foreach(TzDataRow dr in dt.Rows)
			{
				//محاسبه مبالغ بدهکار و بستانکار
				GetDebitCreditAmount((TzAccountTypeEnum)dr[TzAccountFilter.flt_Type].IntValue, 0, out startingBalanceDebit, out startingBalanceCredit);

				//مبلغ بدهکار قبلی
				decimal prevStartingBalanceDebit;

				//مبلغ بستانکار قبلی
				decimal prevStartingBalanceCredit;

				//محاسبه مبالغ بدهکار و بستانکار قبلی
				GetDebitCreditAmount((TzAccountTypeEnum)dr[TzAccountFilter.flt_Type].IntValue, dr[TzAccountFilter.flt_StartingBalance].DecimalValue, out prevStartingBalanceDebit, out prevStartingBalanceCredit);

				//جمع تغییر مبالغ بدهکار و بستانکار
				debitTotal += startingBalanceDebit - prevStartingBalanceDebit;
				creditTotal += startingBalanceCredit - prevStartingBalanceCredit;
			}//foreach

			//بروزرسانی مانده حساب
			ce = SqlQueries.ResultBalance.dbUpdateResultBalance(
				dbm,
				debitTotal,
				creditTotal,
				dtfy.Rows[0][TzFiscalYearFilter.flt_FID].IntValue,
				true,
				false);

			//بررسی خطا
			if(ce != TzCommandError.cmdErrorNone)
			{
				return ce;
			}//if

			//بدون خطا
			return TzCommandError.cmdErrorNone;
		}//RemoveAccountStartingBalance

		/// <summary>
		/// محاصبه مبالغ بدهکار و بستانکار مانده حساب
		/// </summary>
		/// <param name="accType">نوع حساب</param>
		/// <param name="startingBalance">مانده اولیه</param>
		/// <param name="debitAmount">مبلغ بدهکار</param>
		/// <param name="creditAmount">مبلغ بستانکار</param>
		private static void GetDebitCreditAmount(TzAccountTypeEnum accType, decimal startingBalance, out decimal debitAmount, out decimal creditAmount)
		{
			//بازگذاری مبالغ
			debitAmount = creditAmount = 0;

			//بررسی نوع حساب
			switch(accType)
			{
				case TzAccountTypeEnum.accAsset:
					//بدهکار
					if(startingBalance >= 0)
					{
						//نگهداری در بدهکار
						debitAmount = startingBalance;
					}
					else
					{
						//نگهداری در بستانکار
						creditAmount = startingBalance * -1;
					}//if

					//خروج از تابع
					break;

				case TzAccountTypeEnum.accLiablity:
					//بدهکار
					if(startingBalance < 0)
					{
						//نگهداری در بدهکار
						debitAmount = startingBalance * -1;
					}
					else
					{
						//نگهداری در بستانکار
						creditAmount = startingBalance;
					}//if

					//خروج از تابع
					break;
			}//switch
		}//GetDebitCreditAmount
	}//TzResultManager
}//JalraRex
