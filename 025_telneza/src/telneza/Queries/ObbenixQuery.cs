/*
 * Serves as the base for commands that are sent through an IQueryManager and turned into a typed
 * result. GetResult and GetResultAsync run the same steps: before-hook, build the outgoing data
 * set into DS, send, then after-hook. Any exception in those steps becomes an error query carrying
 * the innermost message, so both paths end in ResultFrom(IQuery). That method records the outcome
 * and then throws, returns the default value, or maps the returned data set through
 * ResultFrom(DataSet).
 */
namespace TelneZa.Queries
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Threading.Tasks;

    using Mapper;
    using Models;

    using QueryType = IxtaVik.QueryType;

    internal abstract class ObbenixQuery<TQueryResult> : Query, IResultQuery<TQueryResult>
    {
        public bool ThrowResultException { get; set; }

        public IQuery QueryResult { get; set; }

        public ObbenixQuery(IQueryManager queryManager, TzCommand cmd = TzCommand.CMD_ERROR, QueryType type = QueryType.Data)
        {
            this.ThrowResultException = true;
            this._queryManager = queryManager;
            this._cmd = cmd;
            this.Type = type;
        }

        public override TzCommand Cmd
        {
            // Reads go through OnGetCommand, so a subclass override there wins over a value
            // assigned through the setter.
            get => this.OnGetCommand();
            set { this._cmd = value; }
        }

        protected virtual DataSet OnPrepareDataSet()
        {
            var ds = new DataSet("DS");
            var dt = this.OnPrepareTable();
            if (dt != null)
                ds.Tables.Add(dt);
            return ds;
        }

        protected virtual DataTable OnPrepareTable() => null;

        protected virtual TzCommand OnGetCommand() => this._cmd;

        /// <summary>
        /// This runs for every successful answer, so a subclass that keeps the base
        /// ResultFrom(IQuery) must override it.
        /// </summary>
        protected virtual TQueryResult ResultFrom(DataSet ds) => throw new NotImplementedException();

        protected virtual TQueryResult ResultFrom(IQuery query)
        {
            this.Result = query.Result;
            this.QueryResult = query;

            // With ThrowResultException off, a failure returns default, which is false for bool
            // and null for reference results; the details stay in Result and QueryResult.
            if (this.Result != TzCommandError.SUCCESS)
            {
                if (this.ThrowResultException)
                {
                    throw new QueryException(query);
                }
                else
                {
                    return default;
                }
            }

            return this.ResultFrom(query.DS);
        }

        protected virtual Task OnBeforeGetResultAsync() => Task.FromResult<object>(null);

        protected virtual void OnBeforeGetResult()
        {
        }

        protected virtual Task OnAfterGetResultAsync() => Task.FromResult<object>(null);

        protected virtual void OnAfterGetResult()
        {
        }

        protected Query QueryFromException(Exception ex)
        {
            // Unwraps to the innermost exception so the message gives the root cause rather than a
            // wrapper's text.
            ex = ex.GetBaseException();

            return new Query(this.Cmd)
            {
                ID = this.ID,
                Result = TzCommandError.ERROR_MESSAGE,
                DS = {
                    Tables = {
                        DataTableMapper.MapEntity<ErrorMessage>(new ErrorMessage { message = ex.Message })
                    }
                }
            };
        }

        public async Task<TQueryResult> GetResultAsync()
        {
            Query query;
            try
            {
                await this.OnBeforeGetResultAsync().ConfigureAwait(false);

                this.DS = this.OnPrepareDataSet();

                query = await this._queryManager.SendQueryAsync(this).ConfigureAwait(false);

                // If the after-hook throws, the error query also replaces the server's answer,
                // even after a successful send.
                await this.OnAfterGetResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                query = this.QueryFromException(ex);
            }

            // This runs outside the try, so a QueryException or a mapping error reaches the caller
            // instead of being converted into an error query.
            return this.ResultFrom((IQuery)query);
        }

        public TQueryResult GetResult()
        {
            Query query = null;
            try
            {
                this.OnBeforeGetResult();

                this.DS = this.OnPrepareDataSet();

                query = this._queryManager.SendQuery(this);

                this.OnAfterGetResult();
            }
            catch (Exception ex)
            {
                query = this.QueryFromException(ex);
            }

            return this.ResultFrom((IQuery)query);
        }

        protected List<TEntity> Map<TEntity>(DataTable dt) where TEntity : class, new() => DataTableMapper.MapTable<TEntity>(dt);

        protected DataTable MapEntity<TEntity>(TEntity entity) where TEntity : class, new() => DataTableMapper.MapEntity<TEntity>(entity);

        protected DataTable MapEntities<TEntity>(IList<TEntity> listEntity) where TEntity : class, new() => DataTableMapper.MapEntities<TEntity>(listEntity);

        protected IQueryManager _queryManager;

        protected TzCommand _cmd;
    }
}
