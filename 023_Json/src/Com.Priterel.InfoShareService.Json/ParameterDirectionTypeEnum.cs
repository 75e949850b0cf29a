/*
 * Parameter directions; Input (0) is what an unset field holds.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum ParameterDirectionTypeEnum
	{
		Input = 0,
		Output = 1,
		InputOutput = 2,
		ReturnValue = 3,
	}
}
