/*
 * Describes a trigger definition as localized text. The public ToString dispatches on the concrete
 * trigger type to a private overload. Recurrence triggers build a start-and-interval sentence,
 * with an end date only when one is set, then append either the whole-week phrase or a
 * comma-separated list of day names in the current UI culture.
 */
using Melreza.WebStore.Extranet.Web.Resources;
using Melreza.WebStore.Scheduling.Runtime.Contracts.Triggers;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Melreza.WebStore.Extranet.Web.Helper
{
    public class TriggersResource
    {
        public static string ToString(Scheduling.Runtime.Contracts.Triggers.TriggerDefinition definition)
        {
            if (definition is OneTimeTrigger) { return ToString((OneTimeTrigger)definition); }
            if (definition is RecurrenceTrigger) { return ToString((RecurrenceTrigger)definition); }
            if (definition is NullTrigger) { return ToString((NullTrigger) definition); }
            // Unknown trigger types throw with the type name; a null definition throws from
            // GetType.
            throw new NotSupportedException(definition.GetType().ToString());
        }

        private static string ToString(OneTimeTrigger definition)
        {
            return string.Format(Scheduler.OneTimeTrigger, definition.StartDate);
        }

        private static string ToString(RecurrenceTrigger definition)
        {
            string message = null;
            // The resource with the {2} end-date placeholder is used only when an end date exists.
            if (definition.EndDate.HasValue)
            {
                message = string.Format(Scheduler.RecurrenceTrigger, definition.StartDate, definition.Every, definition.EndDate.Value);
            }
            else
            {
                message = string.Format(Scheduler.RecurrenceTriggerNoEnd, definition.StartDate, definition.Every);
            }
            #region Add Days
            // Only the exact All value uses the single whole-week phrase; any partial set of days
            // is listed one by one.
            if (definition.Days == Scheduling.Runtime.Contracts.Triggers.Days.All)
            {
                message += " " + Scheduler.EveryDays;
            }
            else
            {
                bool first = true;
                StringBuilder sb = new StringBuilder();
                foreach (DayOfWeek day in definition.Days.ToDaysOfWeek())
                {
                    // The first flag stops a separator being written before the first name, so
                    // Monday and Friday give "Monday, Friday" under an English UI culture.
                    if (!first)
                    {
                        sb.Append(", ");
                    }
                    else
                    {
                        first = false;
                    }
                    sb.Append(CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName(day));
                }
                message += " " + sb.ToString();
            }
            #endregion
            return message;
        }

        private static string ToString(NullTrigger definition)
        {
            return Scheduler.NoTrigger;
        }
    }
}
