/*
 * Filters objects of type TClass by a single comparison lambda such as x => x.Amount > limit.
 * IsEquals type-checks the data and unwraps the lambda to its binary body. GetObjectValue turns
 * each side into a value, and Operation compares the two values through IComparable according to
 * the node type.
 */
namespace DradaVel.DataCache;

using System.Reflection;
using System;
using System.Linq.Expressions;
using DradaVel.DataCache.ObbenixCache;
using IxtaVik;
using System.Data;

public class DataCacheException : Exception
{
    public DataCacheException() { }

    public DataCacheException(string message) : base(message) { }

    public DataCacheException(string message, Exception innerException) : base(message, innerException) { }
}

public class InvalidKeySequenceException : DataCacheException
{
    public InvalidKeySequenceException()
        : base("Invalid key sequence") { }
}

internal class PropertyDataFilter<TClass> : IDataFilter
{
    /// <summary>
    /// Kept as an expression tree rather than compiled, so its nodes can be walked and evaluated
    /// against each object.
    /// </summary>
    private Expression<Func<TClass, bool>> _filter;

    public PropertyDataFilter(Expression<Func<TClass, bool>> filterExpression)
    {
        this._filter = filterExpression;
    }

    public bool IsEquals(object data)
    {
        // Objects of any other type, including null, fail the filter instead of throwing.
        return data is TClass && IsEquals(_filter, (TClass)data);
    }

    private bool IsEquals(Expression expresion, TClass obj)
    {
        if (expresion is LambdaExpression lambdaExpr)
        {
            return IsEquals(lambdaExpr.Body, obj);
        }

        // Only one comparison is supported: a body such as a && b passes binary operands to
        // GetObjectValue, which throws.
        if (expresion is BinaryExpression binaryExpr)
        {
            var left = GetObjectValue(binaryExpr.Left, obj);
            var right = GetObjectValue(binaryExpr.Right, obj);

            return Operation(left, binaryExpr.NodeType, right);
        }

        throw new ArgumentException("Unsupported expression");
    }

    private object GetObjectValue(Expression expression, object obj)
    {
        if (expression.NodeType == ExpressionType.MemberAccess)
        {
            MemberExpression memberExpr = (MemberExpression)expression;
            // A null target means a static member. A constant target is the closure holding a
            // captured local, so compiling and invoking the member access yields the captured
            // value, such as limit.
            if (memberExpr.Expression == null || memberExpr.Expression.NodeType == ExpressionType.Constant)
            {
                var l = Expression.Lambda(expression).Compile();
                return l.DynamicInvoke();
            }

            // Otherwise the member is read from the tested object by name on TClass.
            switch (memberExpr.Member.MemberType)
            {
                case MemberTypes.Field:
                    return typeof(TClass).GetField(memberExpr.Member.Name).GetValue(obj);
                case MemberTypes.Property:
                    return typeof(TClass).GetProperty(memberExpr.Member.Name).GetValue(obj);
            }

            throw new ArgumentException("Expression must be property or field of variable");
        }

        if (expression.NodeType == ExpressionType.Constant)
        {
            return ((ConstantExpression)expression).Value;
        }

        // Any other node, such as a conversion or a method call, is rejected.
        throw new ArgumentException("Expression must be property or field of variable");
    }

    private bool Operation(object leftValue, ExpressionType expressionType, object rightValue)
    {
        // With a null side, Equal and NotEqual fall back to reference comparison, so x.Name ==
        // null matches a null Name. Every ordering operator returns false.
        if (leftValue == null || rightValue == null)
        {
            if (expressionType == ExpressionType.Equal) return leftValue == rightValue;
            if (expressionType == ExpressionType.NotEqual) return leftValue != rightValue;
            return false;
        }
        IComparable left = leftValue as IComparable;
        IComparable right = rightValue as IComparable;

        if (left == null || right == null)
        {
            throw new ArgumentException("Values are not IComparable");
        }

        // The left value's CompareTo decides the result. For example, left 5 and right 7 give a
        // negative result, so LessThan is true and Equal is false.
        switch (expressionType)
        {
            case ExpressionType.Equal: return left.CompareTo(right) == 0;
            case ExpressionType.NotEqual: return left.CompareTo(right) != 0;
            case ExpressionType.LessThan: return left.CompareTo(right) < 0;
            case ExpressionType.LessThanOrEqual: return left.CompareTo(right) <= 0;
            case ExpressionType.GreaterThan: return left.CompareTo(right) > 0;
            case ExpressionType.GreaterThanOrEqual: return left.CompareTo(right) >= 0;
            default:
                throw new ArgumentException("Unsupported operation");
        }
    }
}
