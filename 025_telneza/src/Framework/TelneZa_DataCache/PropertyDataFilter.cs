/*
 * Decides whether a cached object matches one comparison written as a lambda, such as x => x.Age
 * >= 18, by walking its expression tree. IsEquals strips the lambda, reads both operands of the
 * binary node with GetObjectValue, and compares them in Operation through IComparable.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace TelneZa.DataCache
{
    internal class PropertyDataFilter<TClass> : IDataFilter
    {
        private Expression<Func<TClass, bool>> _filter;

        public PropertyDataFilter(Expression<Func<TClass, bool>> filterExpression)
        {
            _filter = filterExpression;
        }

        /// <summary>
        /// Objects that are not TClass never match.
        /// </summary>
        public bool IsEquals(object data)
        {
            return data is TClass && IsEquals(_filter, (TClass)data);
        }

        private bool IsEquals(Expression expresion, TClass obj)
        {
            //Expression operands
            if (expresion is LambdaExpression)
            {
                var l = (LambdaExpression)expresion;
                return IsEquals(l.Body, obj);
            }
            else if (expresion is BinaryExpression)
            {
                // Only one comparison is supported: in a && b both operands are binary nodes
                // themselves, which GetObjectValue rejects.
                var l = (BinaryExpression)expresion;
                var leftValue = GetObjectValue(l.Left, obj);
                var rightValue = GetObjectValue(l.Right, obj);
                return Operation(leftValue, l.NodeType, rightValue);
            }
            else
            {
                throw new ArgumentException("Unsupported expression");
            }
        }
        
        private object GetObjectValue(Expression expression, object obj)
        {
            if (expression.NodeType == ExpressionType.MemberAccess)
            {
                var mExp = (MemberExpression)expression;

                // A static member, or a member of a constant (the form a captured local variable
                // takes), is evaluated by compiling and invoking a lambda on every call.
                if (mExp.Expression == null || mExp.Expression.NodeType == ExpressionType.Constant)
                {
                    return Expression.Lambda(expression).Compile().DynamicInvoke();
                }
                else
                {
                    // A member of the lambda parameter is read by name from TClass through
                    // reflection; GetField and GetProperty without binding flags find only public
                    // members.
                    switch (mExp.Member.MemberType)
                    {
                        case MemberTypes.Field:
                            return typeof(TClass).GetField(mExp.Member.Name).GetValue(obj);
                        case MemberTypes.Property:
                            return typeof(TClass).GetProperty(mExp.Member.Name).GetValue(obj);
                        default:
                            throw new ArgumentException("Expression must be property or field of variable");
                    }
                }
            }
            else if (expression.NodeType == ExpressionType.Constant)
            {
                return (expression as ConstantExpression).Value;
            }

            // Any other node, such as a conversion or a method call, is rejected.
            throw new ArgumentException("Expression must be property or field of variable");
        }

        private bool Operation(object leftValue, ExpressionType expressionType, object rightValue)
        {
            // With a null side only == and != yield a result, by reference comparison: null ==
            // null is true, and null < 5 is false.
            if (leftValue == null || rightValue == null)
            {
                if (expressionType == ExpressionType.Equal) return leftValue == rightValue;
                if (expressionType == ExpressionType.NotEqual) return leftValue != rightValue;
                return false;
            }
            // CompareTo receives the right value as an object, so both sides generally need the
            // same runtime type.
            var leftComparable = leftValue as IComparable;
            var rightComparable = rightValue as IComparable;
            if (leftComparable == null || rightComparable == null)
            {
                throw new ArgumentException("Values are not IComparable");
            }
            // For example, with Age 20 and the constant 18, CompareTo returns a positive number,
            // so GreaterThanOrEqual gives true.
            switch (expressionType)
            {
                case ExpressionType.Equal:
                    {
                        return leftComparable.CompareTo(rightComparable) == 0;
                    }
                case ExpressionType.NotEqual:
                    {
                        return leftComparable.CompareTo(rightComparable) != 0;
                    }
                case ExpressionType.LessThan:
                    {
                        return leftComparable.CompareTo(rightComparable) < 0;
                    }
                case ExpressionType.LessThanOrEqual:
                    {
                        return leftComparable.CompareTo(rightComparable) <= 0;
                    }
                case ExpressionType.GreaterThan:
                    {
                        return leftComparable.CompareTo(rightComparable) > 0;
                    }
                case ExpressionType.GreaterThanOrEqual:
                    {
                        return leftComparable.CompareTo(rightComparable) >= 0;
                    }
                default:
                    {
                        throw new ArgumentException("Unsupported operation");
                    }
            }
        }
    }
}
