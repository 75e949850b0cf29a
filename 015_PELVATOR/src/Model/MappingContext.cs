/*
 * Bundles what a data set mapper is given for one run: the target DataSet, the identity manager
 * that turns model objects into integer ids, and the source model.
 */
using System.Data;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Mappers
{
    public class MappingContext
    {
        public MappingContext(DataSet dataSet, IIdentityManager identityManager, ModelData model)
        {
            DataSet = dataSet;
            IdentityManager = identityManager;
            Model = model;
        }

        public DataSet DataSet { get; }
        public IIdentityManager IdentityManager { get; }
        public ModelData Model { get; }
    }
}
