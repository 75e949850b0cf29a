using System;
using System.ComponentModel;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region -> EventHandler Definitionen <-

	/// <summary>
	/// Zieht sich alles zusammen in funktion von Leave, TextChanged sowie vom _amount, FCAmount..
	/// </summary>
	/// <param name="amount"></param>
	/// <param name="fcAmount"></param>
	/// <param name="exchangeRate"></param>
	public delegate void AmountChangedEventHandler(decimal amount, decimal fcAmount, decimal exchangeRate);

	#endregion

	/// <summary>
	/// Berechnet Wechselkurse zwischen zwei Währungen.
	/// </summary>
	public class CurrencyCalculator : Component
	{
		#region -> CurrencyCalculator Definitionen <-

		/// <summary>
		/// Currency Amount
		/// </summary>
		private decimal Amount
		{
			get
			{
				return m_AmountField.DecimalValue;
			}

			set
			{
				m_AmountField.DecimalValue = value;
				Invoke_AmountChanged();
			}
		}

		/// <summary>
		/// FC Amount
		/// </summary>
		private decimal FCAmount
		{
			get
			{
				return m_FCAmountField.DecimalValue;
			}

			set
			{
				m_FCAmountField.DecimalValue = value;
				Invoke_AmountChanged();
			}
		}

		/// <summary>
		/// ExchangeRate FC-E
		/// </summary>
		private decimal ExchangeRate
		{
			get
			{
				return m_ExchangeRateField.DecimalValue;
			}

			set
			{
				m_ExchangeRateField.DecimalValue = value;
				Invoke_AmountChanged();
			}
		}

		/// <summary>
		/// Unit
		/// </summary>
		private decimal Unit
		{
			get
			{
				if (m_UnitField != null)
				{
					return m_UnitField.Unit;
				}

				return 1M;
			}
		}

		/// <summary>
		/// ExchangeLock?
		/// </summary>
		private bool ExchangeLock
		{
			get
			{
				return m_ExchangeLockField.Checked;
			}

			set
			{
				m_ExchangeLockField.Checked = value;
			}
		}

		#endregion

		#region -> CurrencyCalculator Felder <-

		/// <summary>
		/// Lockt _amount (unterbinden von Events..)
		/// </summary>
		private TzEventLocker m_LockAmount = new TzEventLocker(true);

		/// <summary>
		/// Sperrt FCAmount
		/// </summary>
		private TzEventLocker m_LockAmountFC = new TzEventLocker(true);

		/// <summary>
		/// Sperrt Wechselkurserfassung
		/// </summary>
		private TzEventLocker m_LockExchangeRate = new TzEventLocker(true);

		/// <summary>
		/// Bindung für den Rechner
		/// </summary>
		private TzEventLocker m_BindLocker = new TzEventLocker(false);

		/// <summary>
		/// Für swissRounding per KC
		/// </summary>
		private bool isKCSwissRounded;

		/// <summary>
		/// Kontrollvariable, indem der Amount definiert ist, um Berechnungen aus FC aus E-Wert richtigen lässt und Vice Versa
		/// </summary>
		private bool isCalcAmount = true;

		/// <summary>
		/// CurrencyCalculator Unit-Felder
		/// </summary>
		private CurrencyUnitControl m_UnitField;

		/// <summary>
		/// Knopfleiste für CurrencyLocks..(Umbenennung?)
		/// </summary>
		private System.Windows.Forms.CheckBox m_ExchangeLockField;

		/// <summary>
		/// Betragsfeld
		/// </summary>
		private TzTextBox m_AmountField;

		/// <summary>
		/// Wie oben bei Amount
		/// </summary>
		private TzTextBox m_FCAmountField;

		/// <summary>
		/// Wie oben bei Amount
		/// </summary>
		private TzTextBox m_ExchangeRateField;

		/// <param name="container"></param>
		public CurrencyCalculator(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Currency Calculator
		/// </summary>
		public CurrencyCalculator()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Parameter an die Felder bindung..
		/// </summary>
		/// <param name="unit"></param>
		/// <param name="amount"></param>
		/// <param name="fcAmount"></param>
		/// <param name="exchangeRate"></param>
		/// <param name="exchangeRateLock"></param>
		/// <param name="isKCSwissRounded"></param>
		public void Setup(CurrencyUnitControl unit, TzTextBox amount, TzTextBox fcAmount, TzTextBox exchangeRate, CheckBox exchangeRateLock, bool isKCSwissRounded)
		{
			this.isKCSwissRounded = isKCSwissRounded;
			m_UnitField = unit;
			m_AmountField = amount;
			m_FCAmountField = fcAmount;
			m_ExchangeRateField = exchangeRate;
			m_ExchangeLockField = exchangeRateLock;
		}

		/// <summary>
		/// Bindung der Felder..(Erst Beim Ersten Binden werden Eintragungen für TextChanged etc. vorgenommen..)
		/// </summary>
		public void Bind()
		{
			if (m_BindLocker.Unlocked)
			{
				if (m_UnitField != null)
				{
					m_UnitField.TextChanged += new EventHandler(m_UnitField_TextChanged);
					m_UnitField.Leave += new EventHandler(m_UnitField_Leave);
				}

				m_AmountField.TextChanged += new EventHandler(m_AmountField_TextChanged);
				m_AmountField.Leave += new EventHandler(m_AmountField_Leave);

				m_FCAmountField.TextChanged += new EventHandler(m_FCAmountField_TextChanged);
				m_FCAmountField.Leave += new EventHandler(m_FCAmountField_Leave);

				m_ExchangeRateField.TextChanged += new EventHandler(m_ExchangeRateField_TextChanged);
				m_ExchangeRateField.Leave += new EventHandler(m_ExchangeRateField_Leave);

				m_ExchangeLockField.CheckedChanged += new EventHandler(m_ExchangeLockField_CheckedChanged);
			}

			m_BindLocker.Lock();
		}

		/// <summary>
		/// Löst die Bindung von den Feldern.
		/// </summary>
		public void Unbind()
		{
			m_BindLocker.Unlock();

			if (m_BindLocker.Unlocked)
			{
				if (m_UnitField != null)
				{
					m_UnitField.TextChanged -= new EventHandler(m_UnitField_TextChanged);
					m_UnitField.Leave -= new EventHandler(m_UnitField_Leave);
				}

				m_AmountField.TextChanged -= new EventHandler(m_AmountField_TextChanged);
				m_AmountField.Leave -= new EventHandler(m_AmountField_Leave);

				m_FCAmountField.TextChanged -= new EventHandler(m_FCAmountField_TextChanged);
				m_FCAmountField.Leave -= new EventHandler(m_FCAmountField_Leave);

				m_ExchangeRateField.TextChanged -= new EventHandler(m_ExchangeRateField_TextChanged);
				m_ExchangeRateField.Leave -= new EventHandler(m_ExchangeRateField_Leave);

				m_ExchangeLockField.CheckedChanged -= new EventHandler(m_ExchangeLockField_CheckedChanged);
			}
		}

		/// <summary>
		/// Rücksetzten von der CurrencyCalculation??
		/// </summary>
		public void Reset()
		{
			while (m_BindLocker.Locked)
			{
				Unbind();
			}
		}

		/// <summary>
		/// Wichtig, dass der Calculator oben gesetzt wird..(Kontrollschalter für die Umrechnung..)
		/// </summary>
		public void SetCalcAmount()
		{
			isCalcAmount = true;
		}

		/// <summary>
		/// FCAmount Calculator für andere Währung..
		/// </summary>
		public void SetCalcFCAmount()
		{
			isCalcAmount = false;
		}

		private bool isLockFC;
		private bool flagLockFC;
		/// <summary>
		/// Private Kontrollschalter falls FCAmount Field Leer gehalten..(Falls KC mit Liegenschaft FC montiert)
		/// </summary>
		/// <param name="value"></param>
		public void SetLockFC(bool value)
		{
			isLockFC = value;
			flagLockFC = value;
		}

		/// <summary>
		/// Berechnung der verschiedenen Währungen
		/// </summary>
		private void ReCalculate()
		{
			if (m_LockExchangeRate.Locked && ExchangeRate != 0)
			{
				if (isCalcAmount)
				{
					ReCalculateAmount();
				}
				else
				{
					ReCalculateFCAmount();
				}
			}
			else if (m_LockExchangeRate.Unlocked)
			{
				m_LockExchangeRate.Locked = true;

				if (ExchangeLock && ExchangeRate != 0)
				{
					if (m_LockAmount.Locked && m_LockAmountFC.Unlocked)
					{
						ReCalculateAmount();
					}
					else if (m_LockAmount.Unlocked && m_LockAmountFC.Locked)
					{
						ReCalculateFCAmount();
					}
				}
				else if (!ExchangeLock && ExchangeRate != 0)
				{
					if (m_LockAmount.Locked && m_LockAmountFC.Unlocked)
					{
						if (Amount != 0 && !m_FlagAmount)
						{
							if (FCAmount != 0)
							{
								ReCalculateRate();
							}
							else
							{
								m_FlagAmount = true;
								ReCalculateAmount();
							}
						}
						else
						{
							m_FlagAmount = true;
							ReCalculateAmount();
						}
					}
					else if (m_LockAmount.Unlocked && m_LockAmountFC.Locked)
					{
						if (Amount != 0 && !m_FlagAmountFC)
						{
							if (FCAmount != 0)
							{
								ReCalculateRate();
							}
							else
							{
								m_FlagAmountFC = true;
								ReCalculateFCAmount();
							}
						}
						else
						{
							m_FlagAmountFC = true;
							ReCalculateFCAmount();
						}
					}
				}
				else if (ExchangeRate == 0)
				{
					if (FCAmount != 0)
					{
						ReCalculateRate();
					}
					else
					{
						ExchangeRate = 1;
					}
				}

				m_LockExchangeRate.Locked = false;
			}
		}

		/// <summary>
		/// Berechnet Systemwährung
		/// </summary>
		private void ReCalculateAmount()
		{
			decimal amount = 0;

			TzFormat.CalcAmount(FCAmount, ExchangeRate, Unit, isKCSwissRounded, ref amount);

			Amount = amount;
		}

		/// <summary>
		/// Berechnet FC-Wert, verschiedene Fälle werden simuliert.
		/// </summary>
		private void ReCalculateFCAmount()
		{
			if (isLockFC && (FCAmount == 0))
			{
				Invoke_AmountChanged();
				return;
			}

			decimal fcAmount = 0;

			TzFormat.CalcFCAmount(Amount, ExchangeRate, Unit, ref fcAmount);

			FCAmount = fcAmount;
		}

		private void ReCalculateRate()
		{
			decimal fcExchangeRate = 0;

			ExchangeRate = TzFormat.CalcRate(Amount, FCAmount, Unit, ref fcExchangeRate);
		}

		/// <summary>
		/// Löst AmountChanged aus.
		/// </summary>
		private void Invoke_AmountChanged()
		{
			if (AmountChanged != null)
			{
				AmountChanged(Amount, FCAmount, ExchangeRate);
			}
		}

		/// <summary>
		/// Löst Leave aus.
		/// </summary>
		private void Invoke_Leave()
		{
			if (Leave != null)
			{
				Leave(Amount, FCAmount, ExchangeRate);
			}
		}

		#region -> Events <-

		/// <summary>
		/// Wird ausgelöst, wenn sich ein Betrag oder der Kurs ändert.
		/// </summary>
		public event AmountChangedEventHandler AmountChanged;

		/// <summary>
		/// Wird beim Verlassen eines Feldes ausgelöst.
		/// </summary>
		public event AmountChangedEventHandler Leave;
		#endregion

		/// <summary>
		/// Unsere Kontrollvariable...(Falls bereits einmal T für True gesetzt wurde..)
		/// </summary>
		private bool m_FlagAmount = false;

		/// <summary>
		/// Wie oben
		/// </summary>
		private bool m_FlagAmountFC = false;

		/// <summary>
		/// Start Unit Changing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_UnitField_TextChanged(object sender, EventArgs e)
		{
			m_LockExchangeRate.Locked = true;
			m_LockAmount.Locked = true;
			m_LockAmountFC.Locked = true;

			ReCalculate();

			m_LockExchangeRate.Locked = false;
			m_LockAmount.Locked = false;
			m_LockAmountFC.Locked = false;
		}

		/// <summary>
		/// Recalculation auf Verlassen des Textfeldes..
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_UnitField_Leave(object sender, EventArgs e)
		{
			ReCalculate();
			Invoke_Leave();
		}

		/// <summary>
		/// alles sperren, was Exchange Rate, Reaktionen von denFC-Fleld und Amount Field verhindern soll..(außer Exchange)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_AmountField_TextChanged(object sender, EventArgs e)
		{
			if (m_LockAmount.Unlocked)
			{
				m_LockAmountFC.Locked = true;

				if (!m_FCAmountField.ReadOnly && !m_ExchangeRateField.ReadOnly)
				{
					ReCalculate();
				}
				else if (!m_FCAmountField.ReadOnly)
				{
					ReCalculateFCAmount();
				}
				else if (!m_ExchangeRateField.ReadOnly)
				{
					ReCalculateRate();
				}
				else
				{
					ReCalculateAmount();
				}

				m_LockAmountFC.Locked = false;
			}
		}

		private void m_FCAmountField_TextChanged(object sender, EventArgs e)
		{
			if (m_LockAmountFC.Unlocked)
			{
				m_LockAmount.Locked = true;

				if (FCAmount == 0)
				{
					Invoke_AmountChanged();
				}
				else
				{
					ReCalculateAmount();
				}
				m_LockAmount.Locked = false;
			}
		}

		/// <summary>
		/// In diese Eintrag wird auf den FCAmount zugegriffen falls ReadOnly ist, um den berechneten Betrag am Ex-Feld zu aktualisieren
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_ExchangeRateField_TextChanged(object sender, EventArgs e)
		{
			if (m_LockExchangeRate.Unlocked && m_ExchangeRateField.DecimalValue != 0)
			{
				m_LockExchangeRate.Locked = true;
				m_LockAmount.Locked = true;
				m_LockAmountFC.Locked = true;

				if (!m_AmountField.ReadOnly && !m_FCAmountField.ReadOnly)
				{
					ReCalculate();
				}
				else if (!m_AmountField.ReadOnly)
				{
					ReCalculateAmount();
				}
				else if (!m_FCAmountField.ReadOnly)
				{
					ReCalculateFCAmount();
				}
				else
				{
					ReCalculateRate();
				}

				m_LockExchangeRate.Locked = false;
				m_LockAmount.Locked = false;
				m_LockAmountFC.Locked = false;
			}
		}

		private void m_ExchangeRateField_Leave(object sender, EventArgs e)
		{
			if (m_ExchangeRateField.DecimalValue == 0)
			{
				m_ExchangeRateField.DecimalValue = 1;
			}

			m_LockAmount.Locked = true;
			m_LockAmountFC.Locked = true;

			if (!m_AmountField.ReadOnly && !m_FCAmountField.ReadOnly)
			{
				ReCalculate();
			}
			else if (!m_AmountField.ReadOnly)
			{
				ReCalculateAmount();
			}
			else if (!m_FCAmountField.ReadOnly)
			{
				ReCalculateFCAmount();
			}
			else
			{
				ReCalculateRate();
			}

			m_LockAmount.Locked = false;
			m_LockAmountFC.Locked = false;

			Invoke_Leave();
		}

		private void m_AmountField_Leave(object sender, EventArgs e)
		{
			m_FlagAmount = false;
			m_FlagAmountFC = false;
			Invoke_Leave();
		}

		private void m_FCAmountField_Leave(object sender, EventArgs e)
		{
			m_FlagAmount = false;
			m_FlagAmountFC = false;

			if (FCAmount == 0)
			{
				if (flagLockFC)
					isLockFC = true;
			}
			else
			{
				if (!flagLockFC)
					isLockFC = false;
			}

			Invoke_Leave();
		}

		private void m_ExchangeLockField_CheckedChanged(object sender, EventArgs e)
		{
			m_ExchangeRateField.ReadOnly = m_ExchangeLockField.Checked;
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
		}
		#endregion
	}
}
