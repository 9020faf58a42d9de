/*
 * Limits read by the authorization check in ExecutionTimesPresenter. The fields are mutable
 * statics.
 */
using System;

namespace Braradex.Apps.Mapper.Presenters.Licensing
{
    public static class LimitsConstants
    {
        public static int NumberExecutions = 100;
        public static DateTime FinalDateExecution = new DateTime(2011, 12, 5);
    }
}
