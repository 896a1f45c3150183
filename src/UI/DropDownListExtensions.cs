using System.Web.UI.WebControls;
using System;
using System.Linq;

namespace Melreza.WebStore.Extranet.Web.UI
{
    public static class DropDownListExtensions
    {
        public static void TryToSetValue(this DropDownList dropDownList, object value)
        {
            TryToSetValue(dropDownList, value, () => { });
        }

        public static void TryToSetValue(this DropDownList dropDownList, object value, Action failBackAction)
        {
            // The value is applied at PreRender so that items bound later in the page life cycle
            // are already in the list when it is matched.
            dropDownList.PreRender += (o, e) =>
            {
                // A null value becomes an empty string, so it can select an item whose value is
                // empty.
                var valueToSet = value == null ? string.Empty : value.ToString();

                // Matching ignores case, and the item's own value is assigned so its exact casing
                // is kept.
                var foundItem = dropDownList.Items.Cast<ListItem>().FirstOrDefault(li => li.Value.Equals(valueToSet, StringComparison.InvariantCultureIgnoreCase));
                if (foundItem == null)
                {
                    // It means here that either nothing has been provided for client or the selected value is not a valid
                    // value from the drop down list.
                    dropDownList.ClearSelection();
                    // Runs after the selection is cleared, so the fallback can choose a different
                    // item itself.
                    failBackAction();
                    return;
                }

                // We know here that the selected value is a valid value from the drop down list so we set it.
                dropDownList.SelectedValue = foundItem.Value;
            };
        }
    }
}
