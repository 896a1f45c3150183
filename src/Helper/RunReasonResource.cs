/*
 * Turns a scheduler run-reason contract into a localized sentence for display. The public ToString
 * tests the contract against each known subtype in turn and hands it to a private overload that
 * fills the matching Scheduler resource string. An after-overflow reason recurses back through the
 * public method to describe its initial reason.
 */
using Melreza.WebStore.Extranet.Web.Resources;
using Melreza.WebStore.Scheduling.Runtime.Contracts.Triggers;
using System;

namespace Melreza.WebStore.Extranet.Web.Helper
{
    public class RunReasonResource
    {
        public static string ToString(Scheduling.Runtime.RunReasonContract contract)
        {
            if (contract is Scheduling.Runtime.NoReason) { return ToString((Scheduling.Runtime.NoReason)contract); }
            if (contract is Scheduling.Runtime.FiredByTrigger) { return ToString((Scheduling.Runtime.FiredByTrigger)contract); }
            if (contract is Scheduling.Runtime.UserInitiatedRun) { return ToString((Scheduling.Runtime.UserInitiatedRun)contract); }
            if (contract is Scheduling.Runtime.AfterOverflowRun) { return ToString((Scheduling.Runtime.AfterOverflowRun)contract); }
            if (contract is Scheduling.Runtime.AfterCrashRun) { return ToString((Scheduling.Runtime.AfterCrashRun)contract); }
            if (contract is Scheduling.Runtime.MissedOnExecutionRun) { return ToString((Scheduling.Runtime.MissedOnExecutionRun)contract); }
            // Any subtype without an overload ends here, naming its type; a null contract matches
            // no is-test, so GetType throws a NullReferenceException instead.
            throw new NotSupportedException(contract.GetType().ToString());
        }

        private static string ToString(Scheduling.Runtime.MissedOnExecutionRun missedExecution)
        {
            // The date is turned into text before formatting, so the resource's {0} placeholder
            // receives a ready-made string.
            return string.Format(Scheduler.RunOnMissedExecution, missedExecution.PlanifiedDate.ToString());
        }

        private static string ToString(Scheduling.Runtime.AfterOverflowRun afterOverflow)
        {
            // Recursion goes through the public dispatcher, so reasons nest: an overflow run whose
            // initial reason was a user run gives the overflow sentence with the user sentence
            // inside it.
            return string.Format(Scheduler.RunAfterOverflow, ToString(afterOverflow.InitialReason));
        }

        private static string ToString(Scheduling.Runtime.AfterCrashRun afterCrash)
        {
            return string.Format(Scheduler.AfterCrashRun);
        }

        private static string ToString(Scheduling.Runtime.FiredByTrigger firedByTrigger)
        {
            return Scheduler.FiredByTrigger;
        }

        private static string ToString(Scheduling.Runtime.UserInitiatedRun initiatedByUser)
        {
            return string.Format(Scheduler.InitiatedByUser, initiatedByUser.Username);
        }
        private static string ToString(Scheduling.Runtime.NoReason noReason)
        {
            return Scheduler.NoReason;
        }
    }
}
