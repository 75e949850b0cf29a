/*
 * Data retrieval command kinds; ExecuteReader (0) is the default value.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum DataRetrieveCommandTypeEnum
	{
		ExecuteReader = 0,
		ExecuteScalar = 1,
		ExecuteNonQuery = 2,
	}
}
