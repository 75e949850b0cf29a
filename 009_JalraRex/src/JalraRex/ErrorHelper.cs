/*
 * Builds the error codes returned when an input DataTable fails validation. Each method may log a
 * message with the table, field and expected values, then returns the matching TzCommandError.
 * When withLogging is false, the message is written only in debug mode and is prefixed with
 * "[OPTIONAL] ".
 */
using System;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    public static class ErrorHelper
    {

        public static TzCommandError InvalidInputTableName(string name, bool withLogging = true) {
            // With withLogging true the message is always written. With false it is written only
            // when isDebugMode is set.
            if (withLogging || TzTypesSettings.isDebugMode)
                TzServer.LogMessage((withLogging ? "" : "[OPTIONAL] ") + "Invalid input table name. Expected name:" + name);
            return TzCommandError.INVALID_INPUT_TABLENAME;
        }

        /// <summary>
        /// Example: expectedRowsCount 1 against a table of 3 rows logs "expected rows count 1,
        /// actual rows count 3" and returns INVALID_INPUT_ROWS_COUNT.
        /// </summary>
        public static TzCommandError InvalidInputRowsCount(DataTable dt, int expectedRowsCount, bool withLogging = true) {
            if (withLogging || TzTypesSettings.isDebugMode)
                TzServer.LogMessage(string.Format("{0}Invalid input rows count. Table name:{1}, exptected rows count {2}, actual rows count {3}", withLogging ? "" : "[OPTIONAL] ", dt.TableName, expectedRowsCount, dt.Rows.Count));
            return TzCommandError.INVALID_INPUT_ROWS_COUNT;
        }

        public static TzCommandError InvalidInputFieldName(DataTable dt, string fieldName, bool withLogging = true) {
            if (withLogging || TzTypesSettings.isDebugMode)
                TzServer.LogMessage((withLogging ? "" : "[OPTIONAL] ") + "Invalid input field name. Table name:" + dt.TableName + ", exptected field " + fieldName);
            return TzCommandError.INVALID_INPUT_FIELDNAME;
        }

        public static TzCommandError InvalidInputFieldType(DataTable dt, string fieldName, Type fieldType, bool withLogging = true) {
            if (withLogging || TzTypesSettings.isDebugMode)
                TzServer.LogMessage((withLogging ? "" : "[OPTIONAL] ") + "Invalid input field type. Table name:" + dt.TableName + ", field name " + fieldName + ",  expected type " + fieldType.FullName);
            return TzCommandError.INVALID_INPUT_FIELDTYPE;
        }

        /// <summary>
        /// The offending value is logged beside the allowed range minLength to maxLength and the
        /// actualLength the caller passes in.
        /// </summary>
        public static TzCommandError InvalidInputFieldLength(DataTable dt, string value, string fieldName, int minLength, int maxLength, int actualLength, bool withLogging = true) {
            if (withLogging || TzTypesSettings.isDebugMode)
                TzServer.LogMessage(string.Format("{0}Invalid input field length. Table name:{1}, field name {2}, value: {3}, expected length {4} - {5}, actual {6}", withLogging ? "" : "[OPTIONAL] ", dt.TableName, fieldName, value, minLength, maxLength, actualLength));
            return TzCommandError.INVALID_INPUT_FIELDLENGTH;
        }


    }
}
