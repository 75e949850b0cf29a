using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;
using IxtaVik.PaymentOrder;

namespace PelvaTor.Classes.PaymentOrder
{
	/// <summary>
	/// Grundlage der Einstellungen eines Zahlungsauftrags (pain.001, pain.008, LSV, Debit Direct): die Ableitung
	/// zeigt die Einstellungen ihrer Auftragsart an (OnLoadSettings), schreibt sie zurück (FillSettings) und legt
	/// neue Einstellungen ihrer Art an (CreateSettings).
	/// </summary>
	public abstract class PaymentOrderSettingsControl : UserControl
	{
		#region Fields

		private IPaymentOrderSettings loadedSettings;

		#endregion
		#region Properties

		/// <summary>
		/// Art des Zahlungsauftrags, den das Steuerelement einstellt; eine gemeinsame Grundlage mehrerer Arten
		/// (PaymentOrderSettingsControl_Payables für DTA und EZAG) hat keine.
		/// </summary>
		public virtual TzPaymentOrderType PaymentOrderType
		{
			get { throw new NotSupportedException(GetType().Name + ".PaymentOrderType"); }
		}

		/// <summary>Werte für den Bericht des Auftrags (Name des Berichtsfilters, Wert); ohne Angaben leer.</summary>
		public virtual Dictionary<string, object> ReportProperties
		{
			get { return new Dictionary<string, object>(); }
		}

		/// <summary>true für Aufträge der Debitoren (Lastschriften), false für Zahlungen an Kreditoren.</summary>
		public abstract bool IsDebtor { get; }

		#endregion
		#region Settings

		/// <summary>Zeigt die Einstellungen an.</summary>
		public void LoadSettings(IPaymentOrderSettings settings)
		{
			if (settings == null)
				throw new ArgumentNullException(nameof(settings));
			loadedSettings = settings;
			OnLoadSettings(settings);
		}

		/// <summary>
		/// Die Einstellungen, wie das Steuerelement sie zeigt: neue Einstellungen der Art der geladenen (sonst
		/// CreateSettings), mit dem Zielpfad der geladenen und den Werten der Steuerelemente.
		/// </summary>
		public IPaymentOrderSettings GetSettings()
		{
			IPaymentOrderSettings settings = loadedSettings != null
				? (IPaymentOrderSettings)Activator.CreateInstance(loadedSettings.GetType())
				: CreateSettings();
			FillSettings(settings);
			return settings;
		}

		/// <summary>Überträgt die Einstellungen in die Steuerelemente; die Ableitung ergänzt ihre Werte.</summary>
		protected virtual void OnLoadSettings(IPaymentOrderSettings settings)
		{
		}

		/// <summary>Schreibt die Werte der Steuerelemente in die Einstellungen; die Ableitung ergänzt ihre Werte.</summary>
		public virtual void FillSettings(IPaymentOrderSettings settings)
		{
			if (loadedSettings != null && settings != loadedSettings)
				settings.FilePath = loadedSettings.FilePath;
		}

		/// <summary>Neue Einstellungen der Auftragsart des Steuerelements (die Ableitung einer Auftragsart legt sie an).</summary>
		protected virtual IPaymentOrderSettings CreateSettings()
		{
			throw new NotSupportedException(GetType().Name + ".CreateSettings");
		}

		#endregion
		#region Localization

		protected override void OnLoad(EventArgs e)
		{
			if (!DesignMode)
				Localization();
			base.OnLoad(e);
		}

		/// <summary>Setzt die Texte der Steuerelemente in der Sprache des Benutzers.</summary>
		protected virtual void Localization()
		{
		}

		#endregion
	}
}
