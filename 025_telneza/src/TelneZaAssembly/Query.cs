/*
 * A Query carries one command, a fresh Guid, a result DataSet, a type, a result code and an
 * attachment list. Every constructor runs Init, so all of these start filled. Dispose releases the
 * DataSet and deletes removable attachments. GetErrorMessage turns the result and any error tables
 * into the text that QueryException uses as its message.
 */
using System;
using System.Data;
using TelneZa;
using IxtaVik;

namespace TelneZa
{
    public class Query : IQuery, IDisposable
    {
        private QueryAttachments attachments;
        public virtual TzCommand Cmd { get; set; }
        public Guid ID { get; set; }
        public DataSet DS { get; set; }
        public QueryType Type { get; set; }
        public TzCommandError Result { get; set; }

        /// <summary>
        /// True exactly when DS is null. Setting true drops the DataSet without disposing it.
        /// Setting false always installs a new empty DataSet named "DS", replacing any existing
        /// one.
        /// </summary>
        public bool Empty
        {
            get
            {
                return DS == null;
            }

            set
            {
                if (value)
                {
                    DS = null;
                }
                else
                {
                    DS = new DataSet("DS");
                }
            }
        }

        public QueryAttachments Attachments => attachments;

        public Query()
        {
            this.Init();
        }

        public Query(TzCommand cmd)
        {
            // Init runs first so the defaults, including Cmd = CMD_ERROR, are in place before the
            // given command overwrites Cmd.
            this.Init();
            this.Cmd = cmd;
        }

        private void Init()
        {
            this.Cmd = TzCommand.CMD_ERROR;
            this.ID = Guid.NewGuid();
            this.DS = new DataSet("DS");
            this.Type = QueryType.Data;
            this.Result = TzCommandError.NONE;
            this.attachments = new QueryAttachments();
        }

        /// <summary>
        /// A second call finds DS and attachments already null and does nothing. Attachments
        /// returns null afterwards.
        /// </summary>
        public void Dispose()
        {
            if (DS != null)
            {
                DS.Dispose();
                DS = null;
            }

            if (attachments != null)
            {
                foreach (QueryAttachment a in attachments)
                {
                    if (a.removable)
                    {
                        a.Delete();
                    }
                }

                attachments.Clear();
                attachments = null;
            }
        }

        public string GetErrorMessage()
        {
            string msg = Result.ToString();
            // Starts from the enum name of Result. The text from the first row's "message" column
            // replaces it only when an ErrorMessage table exists and no ErrorRights table does.
            if (DS != null && !DS.Tables.Contains("ErrorRights"))
            {
                if (DS.Tables.Contains("ErrorMessage"))
                {
                    DataTable dataTable = DS.Tables["ErrorMessage"].Copy();
                    msg = dataTable.Rows[0]["message"].ToString();
                }
            }
            
            return msg;
        }
    }

    internal class QueryException : Exception
    {
        internal readonly TzCommandError Result;

        internal QueryException(IQuery query) : base(query.GetErrorMessage())
        {
            Result = query.Result;
        }

        internal QueryException(TzCommandError result) : base(result.ToString())
        {
            Result = result;
        }

        /// <summary>
        /// Plain-text messages are tagged ERROR_MESSAGE so callers still get a result code.
        /// </summary>
        internal QueryException(string message) : base(message)
        {
            Result = TzCommandError.ERROR_MESSAGE;
        }
    }
}
