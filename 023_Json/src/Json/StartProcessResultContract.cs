/*
 * Result of starting a process: the process itself plus an array of subject id strings.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartProcessResultContract
	{
		public ProcessContract Process;
		public string[] SubjectIdList;
	}
}
