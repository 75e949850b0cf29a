/*
 * Seven logon-related log entry kinds numbered 0 to 6; Logon (0) is the default.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum LogEntryTypeEnum
	{
		Logon = 0,
		Logoff = 1,
		WrongPassword = 2,
		PasswordChange = 3,
		LogonVerificationCodeRequired = 4,
		VerificationCodeVerified = 5,
		VerificationCodeInvalid = 6,
	}
}
