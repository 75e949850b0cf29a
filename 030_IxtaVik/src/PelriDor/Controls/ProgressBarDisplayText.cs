namespace IxtaVik
{
	/// <summary>
	/// Was eine Fortschrittsanzeige mit Text (PelvaTor Progressor, Importe) über dem Balken zeigt.
	/// </summary>
	public enum ProgressBarDisplayText
	{
		/// <summary>Den Fortschritt in Prozent.</summary>
		Percentage,
		/// <summary>Den gesetzten Text (CustomText).</summary>
		CustomText
	}
}
