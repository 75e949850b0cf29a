using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;

namespace Obbenix.Core.Common.Reconciliation.Rules;

// Regeln der Zuordnung: zuerst "gleich", dann "kann gleich sein" (streng, weich)
public interface ISameRule<TSource, TTarget> : IRule<TSource, TTarget> { }
public interface ICanBeSameRuleStrong<TSource, TTarget> : IRule<TSource, TTarget> { }
public interface ICanBeSameRuleSoft<TSource, TTarget> : IRule<TSource, TTarget> { }

public interface ISameTransactionsRule : ISameRule<CamtTransaction, DbTransaction> { }
public interface ICanBeSameTransactionsRuleStrong : ICanBeSameRuleStrong<CamtTransaction, DbTransaction> { }
public interface ICanBeSameTransactionsRuleSoft : ICanBeSameRuleSoft<CamtTransaction, DbTransaction> { }
public interface ISamePostingsRule : ISameRule<CamtPosting, DbPosting> { }
public interface ICanBeSamePostingsRuleStrong : ICanBeSameRuleStrong<CamtPosting, DbPosting> { }
public interface ICanBeSamePostingsRuleSoft : ICanBeSameRuleSoft<CamtPosting, DbPosting> { }
