/*
 * Defines a database command builder contract and a minimal error sink. Callers pick a table,
 * attach filters, criteria, orders and parameters through methods that each return an IDBManager,
 * so calls can be chained. They then run one of the db* operations, which report their outcome as
 * a TzCommandError and pass any rows, counts or flags back through out parameters. Conditional
 * overloads take a leading bool next to the item they would add.
 */
using System;
using System.Data;

namespace IxtaVik
{
	public interface IDBManager
	{
		/// <summary>
		/// These settable properties mirror part of the builder state: Criteria, Order, SelFlt,
		/// FrnFlt and Table have matching Add or Set methods below.
		/// </summary>
		TzDataRow DataRow { get; set; }
		TzCriteria Criteria { get; set; }
		TzOrder Order { get; set; }
		TzFilter SelFlt { get; set; }
		TzFilter FrnFlt { get; set; }
		Enum Table { get; set; }
		IDBManager Reset();
		IDBManager SetTable(TzTable table);
		/// <summary>
		/// Every filter kind has two overloads, one taking an enum value and one taking a ready
		/// TzFilter.
		/// </summary>
		IDBManager SetSelFilter(Enum selEnum);
		IDBManager SetSelFilter(TzFilter selFlt);
		IDBManager SetFrnFilter(Enum frnEnum);
		IDBManager SetFrnFilter(TzFilter frnFlt);
		
		/// <summary>
		/// Update, insert, sum and group filters can only be set here; no matching properties exist
		/// on the interface.
		/// </summary>
		IDBManager SetUpdFilter(Enum updEnum);
		IDBManager SetUpdFilter(TzFilter updFlt);
		IDBManager SetInsFilter(Enum insEnum);
		IDBManager SetInsFilter(TzFilter insFlt);
		IDBManager SetSumFilter(Enum sumEnum);
		IDBManager SetSumFilter(TzFilter sumFlt);
		IDBManager SetGrpFilter(Enum grpEnum);
		IDBManager SetGrpFilter(TzFilter grpFlt);
		IDBManager AddCriteria(TzCriteriaItem criteriaItem);
		IDBManager AddCriteria(bool condition, TzCriteriaItem criteriaItem);
		IDBManager AddCriteria(Enum enumValue, TzSQLOperator op, object objValue);
		IDBManager AddCriteria(bool condition, Enum enumValue, TzSQLOperator op, object objValue);
		IDBManager AddOrder(Enum enumValue);
		IDBManager AddOrder(bool condition, Enum enumValue);
		IDBManager AddOrder(Enum enumValue, SortOrder sortOrder);
		IDBManager AddOrder(bool condition, Enum enumValue, SortOrder sortOrder);
		IDBManager AddOrder(TzOrderItem orderItem);
		IDBManager AddOrder(bool condition, TzOrderItem orderItem);

		IDBManager SetParam(Enum enumValue, object obj);

		TzCommandError dbTest();

		/// <summary>
		/// Select results come back either as a plain DataTable or as a TzDataTable; one overload
		/// also takes an enum parameter named immediateString.
		/// </summary>
		TzCommandError dbSelect(out DataTable dt);
		TzCommandError dbSelect(out DataTable dt, Enum immediateString);
		TzCommandError dbSelectDistinct(out DataTable dt);
		TzCommandError dbSelectDistinct(out TzDataTable dt);
		TzCommandError dbSelect(out TzDataTable dt);
		
		TzCommandError dbInsert();
		/// <summary>
		/// Inserts come in pairs with and without the WithID suffix, each with no output, a
		/// TzDataTable output or a DataTable output.
		/// </summary>
		TzCommandError dbInsertWithID();
		TzCommandError dbInsert(out TzDataTable dt);
		TzCommandError dbInsertWithID(out TzDataTable dt);
		TzCommandError dbInsert(out DataTable dt);
		TzCommandError dbInsertWithID(out DataTable dt);
		
		TzCommandError dbUpdate();
		TzCommandError dbUpdate(out DataTable dt);
		TzCommandError dbUpdate(out TzDataTable dt);
		TzCommandError dbUpdate(out int countRows);

		TzCommandError dbCheckCoincidence(out DataTable dt, TzFilter coincedenceFilter);

		/// <summary>
		/// The existence check reports through out isExist, either for a named table or with no
		/// name argument.
		/// </summary>
		TzCommandError dbCheckTableOnExisting(string tableName, out bool isExist);
		TzCommandError dbCheckTableOnExisting(out bool isExist);

		TzCommandError dbDelete();
		TzCommandError dbCount(out int count);
		TzCommandError dbSum(out DataTable dt);

		TzCommandError dbFill(string tableName, out DataTable dt);
		TzCommandError dbFill(Enum tableEnum, out TzDataTable dt);
		TzCommandError dbExec();
		TzCommandError dbExec(out int countRows);
		TzCommandError dbExecAndSelect(out int intID);
		TzCommandError dbExecScalar(out bool boolState);

		TzCommandError dbIdentityOn();
		TzCommandError dbIdentityOff();
		TzCommandError dbIdentityReset(int startValue);

		TzCommandError dbCreateTemporary(string tableName);
		TzCommandError dbCheckAndDeleteTable(string tableName);
		TzCommandError dbDropTable(string tableName);

		TzCommandError dbInsertIntoTable(string tableName, Enum immediateCriteriaField, out int rowsCount);
		/// <summary>
		/// Rows are bounded by the from and until integers for the named table.
		/// </summary>
		TzCommandError dbSelectAll(string tableName, int from, int until, out DataTable dt);

		/// <summary>
		/// This method returns a plain bool instead of a TzCommandError.
		/// </summary>
		bool GetCheckTableOnExistingString(string tableName);
	}

	/// <summary>
	/// The error sink has a single method that accepts a TzErrorItem.
	/// </summary>
	public interface IErrorManager
	{
		void AddErrorItem(TzErrorItem errorItem);
	}
}
