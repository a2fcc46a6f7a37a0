using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Holders
{
    /// <summary>
    /// The type behind a runtime type handle.
    /// </summary>
    internal sealed class ContentTypeHost
    {
        internal static Type Create(RuntimeTypeHandle handle) { return Type.GetTypeFromHandle(handle); }
    }

    internal sealed class InstanceHolder0702
    {
        internal static MethodBase GetMethod(RuntimeMethodHandle handle) { return MethodBase.GetMethodFromHandle(handle); }
    }

    internal sealed class MethodInfoCast
    {
        internal static MethodInfo CastToMethodInfo(MethodBase method) { return (MethodInfo)method; }
    }

    /// <summary>
    /// Builders of the expression tree a query filters by.
    /// </summary>
    internal sealed class InstanceHolder0420
    {
        internal static ParameterExpression CreateParameter(Type type, string name) { return Expression.Parameter(type, name); }
    }

    internal sealed class PrimaryCell
    {
        internal static MemberExpression MakeProperty(Expression expression, MethodInfo propertyAccessor) { return Expression.Property(expression, propertyAccessor); }
    }

    internal sealed class SingletonSlot29
    {
        internal static BinaryExpression MakeEqual(Expression left, Expression right, bool liftToNull, MethodInfo method) { return Expression.Equal(left, right, liftToNull, method); }
    }

    internal sealed class ParameterExpressionArrayHelper
    {
        internal static ParameterExpression[] CreateArray(int length) { return new ParameterExpression[length]; }
    }
}
