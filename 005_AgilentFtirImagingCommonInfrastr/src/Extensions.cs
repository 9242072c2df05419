/*
 * Turns a lambda that reads a single member, such as x => x.Name, into that member's name as a
 * string.
 */
using System;

namespace Agilent.Ftir.Imaging.CommonInfrastructure
{
   public static class Extensions
    {

        // This is the method that translate names in properties

        public static string ConvertPropertyNameToString<T, TReturn>(
            this System.Linq.Expressions.Expression<Func<T, TReturn>> expression)
        {
            var body = expression.Body as
                       System.Linq.Expressions.MemberExpression;

            // A constant, a method call, or a boxed value-type member (wrapped in a Convert node
            // when TReturn is object) is not a MemberExpression, so it throws.
            if (body == null)
            {
                throw new ArgumentException();
            }
            return body.Member.Name;
        }
    }
}
