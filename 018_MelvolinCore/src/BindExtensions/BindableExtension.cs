/*
 * Turns a lambda such as p => p.Name into the name of the member it reads, so property-change
 * notifications can be raised without string literals. RaisePropertyChanged hands that name to the
 * Bindable instance's own string-based RaisePropertyChanged. Only the last member is named, so p
 * => p.A.B yields "B".
 */
using System;
using System.Linq.Expressions;

namespace Melvolin.Core.BindExtensions
{
    public static class BindableExtension
    {
        public static void RaisePropertyChanged<T, TProperty>(this T bindableBase,
                       Expression<Func<T, TProperty>> expression) where T : Bindable
        {
            bindableBase.RaisePropertyChanged(GetPropertyName(bindableBase, expression));
        }

        public static string GetPropertyName<T, TProperty>(this T owner,
                    Expression<Func<T, TProperty>> expression)
        {
            var memberExpression = expression.Body as MemberExpression;
            if (memberExpression == null)
            {
                // A value-type property read through Func<T, object> arrives wrapped in a
                // conversion node, so the member is taken from that node's operand.
                var unary = expression.Body as UnaryExpression;
                if (unary != null)
                {
                    memberExpression = unary.Operand as MemberExpression;
                    if (memberExpression == null) throw new NotImplementedException();
                }
                else
                    throw new NotImplementedException();

            }

            return memberExpression.Member.Name;
        }
    }
}
