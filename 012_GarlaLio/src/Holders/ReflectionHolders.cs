using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Holders
{
    internal sealed class MethodInfoCast
    {
        /// <summary>
        /// A ConstructorInfo is also a MethodBase, and casting one here throws
        /// InvalidCastException.
        /// </summary>
        internal static MethodInfo CastToMethodInfo(MethodBase method) { return (MethodInfo)method; }
    }

    /// <summary>
    /// Builders of the expression tree a query filters by.
    /// </summary>
    internal sealed class PropertyExpressionFactory
    {
        /// <summary>
        /// propertyAccessor must be the get or set method of a property. Any other method throws
        /// ArgumentException.
        /// </summary>
        internal static MemberExpression MakeProperty(Expression expression, MethodInfo propertyAccessor) { return Expression.Property(expression, propertyAccessor); }
    }

    internal sealed class ParameterExpressionArrayHelper
    {
        internal static ParameterExpression[] CreateArray(int length) { return new ParameterExpression[length]; }
    }
}
