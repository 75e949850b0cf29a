/*
 * Defines a query as the program passes it around: a TzCommand, a Guid ID, a DataSet, a type, a
 * TzCommandError result, an Empty flag and attachments. Unlike the COM interfaces, it carries no
 * COM attributes.
 */
namespace TelneZa
{
    using IxtaVik;
    using System;
    using System.Data;

    public interface IQuery
    {
        TzCommand Cmd
        {
            get; set;
        }

        Guid ID
        {
            get; set;
        }

        DataSet DS
        {
            get; set;
        }

        QueryType Type
        {
            get; set;
        }

        TzCommandError Result
        {
            get; set;
        }

        bool Empty
        {
            get; set;
        }

        QueryAttachments Attachments
        {
            get;
        }

        string GetErrorMessage();
    }
}
