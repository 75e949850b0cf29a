/*
 * Abstract base for retrievers that read model data of type T for a template client; it keeps the
 * query manager that subclasses use to run their queries.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Migration.Model;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam
{
    public abstract class ModelDataBaseRetreiver<T>
    {
        protected IQueryManager _manager;
        public abstract IEnumerable<T> GetData(Guid templateClientGuid);
        public ModelDataBaseRetreiver(IQueryManager manager)
        {
            _manager = manager;
        }
    }
}
