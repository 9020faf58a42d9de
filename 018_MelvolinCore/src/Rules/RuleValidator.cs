/*
 * Runs each rule's IsValid in list order and gathers the Error of every rule that fails, so an
 * empty list means all rules passed.
 */
using System.Collections.Generic;
using Melvolin.Core.Exceptions;

namespace Melvolin.Core.Rules
{
    public static class RuleValidator
    {
        public static List<ParamsException> Validate(List<IRule> rules)
        {
            var paramsExceptions = new List<ParamsException>();

            for (int i = 0; i < rules.Count; i++)
            {
                if (!rules[i].IsValid())
                    paramsExceptions.Add(rules[i].Error);
            }

            return paramsExceptions;
        }
    }
}
