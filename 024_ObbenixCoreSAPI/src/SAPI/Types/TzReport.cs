namespace IxtaVik
{
	/// <summary>
	/// Тип автоматического задания
	/// </summary>
	public enum AutomationTaskType
	{
		All = 0,        // Все задания
		Maintenance,
		Client,
		Report
	} //AutomationTaskType
    
}
