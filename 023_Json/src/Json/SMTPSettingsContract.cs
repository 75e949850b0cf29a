/*
 * Holds SMTP server, login, sender and send-time strings as public fields, with no logic.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class SMTPSettingsContract
	{
		public string Server;
		public string User;
		public string Password;
		public string SenderMailAdress;
		public string SenderName;
		public string[] SendTimes;
	}
}
