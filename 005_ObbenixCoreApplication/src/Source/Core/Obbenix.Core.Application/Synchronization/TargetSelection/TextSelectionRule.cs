/*
 * Optional last rule of the chain that matches source and target text through
 * StringHelper.EqualNoCase, passing true as the third argument where ExactSelectionRule passes
 * false.
 */
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.Helpers;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    public class TextSelectionRule : SelectionRuleBase
    {
        public override bool Compare(ISourcePosting sourcePosting, ITargetPosting targetPosting)
        {
            return StringHelper.EqualNoCase(sourcePosting.Text, targetPosting.Text, true);
        }
    }
}
