using System;
using System.Linq.Expressions;

namespace Melvolin.Core.Reflection
{
    /// <summary>
    /// Responsable for reading property name without string magics.
    /// </summary>
    public static class PropertyNameReader
    {
        /// <summary>
        /// Accepts x =&gt; x.Prop. Value-type properties arrive wrapped in Convert.
        /// </summary>
        public static string Get<T>(Expression<Func<T, object>> expression)
        {
            // Argument of method will be MemberExpression(Example: () => Id)  
            if (expression.Body.NodeType == ExpressionType.MemberAccess)
            {
                return (expression.Body as MemberExpression).Member.Name;
            }

            //To use lambda with func<T, Object> need to cast value as object and CLR include call of cast method 
            if (expression.Body.NodeType == ExpressionType.Call)
            {
                // For a method-call body, this returns the method's name, not a property name.
                return (expression.Body as MethodCallExpression).Method.Name;
            }
            //If we have unboxing value
            if (expression.Body.NodeType == ExpressionType.Convert)
            {
                // Unwraps boxing. If the operand is not a member access, this throws
                // NullReferenceException.
                return ((expression.Body as UnaryExpression).Operand as MemberExpression).Member.Name;
            }
            throw new InvalidOperationException("Unsupported NodeType: '" + expression.Body.NodeType + "'");
         }

        public static string Get(Expression<Func<object>> propertyExpression)
        {
            var unaryBody = propertyExpression.Body as UnaryExpression;
            // Only member access, with or without a cast, is supported. Anything else throws
            // InvalidCastException.
            var body = unaryBody == null ? (MemberExpression)propertyExpression.Body : (MemberExpression)unaryBody.Operand;
            return body.Member.Name;
        }
    }
}
