/*
 * Extends the built-in validation summary to highlight fields that failed validation. During
 * pre-render, the control validated by each validator in the summary's validation group gets a 1px
 * solid border in that validator's ForeColor, and labels associated with the control take the same
 * color. Original border and label values are kept in view state the first time they are replaced
 * and are restored once every validator on the control passes. When any of those validators uses
 * client script, an embedded script resource and a startup call are registered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
namespace Melreza.WebStore.Extranet.Web.UI.WebControls
{
    /// <summary>
    /// Validation summary modifier which outline validation controls values and the corresponding labels
    /// </summary>
    public class ValidationSummary : System.Web.UI.WebControls.ValidationSummary
    {
        /// <summary>
        /// Filled lazily. The Where query is deferred, so each enumeration walks the whole page
        /// tree again.
        /// </summary>
        private IEnumerable<BaseValidator> _validators;
        private IEnumerable<Label> _pageLabels;
        private IEnumerable<BaseValidator> Validators
        {
            get
            {
                if (_validators == null)
                    _validators = FlattenControls<BaseValidator>(Page).Where(pv => pv.ValidationGroup == ValidationGroup);
                return _validators;
            }
        }
        private IEnumerable<Label> PageLabels
        {
            get
            {
                if (_pageLabels == null)
                {
                    _pageLabels = FlattenControls<Label>(Page);
                }
                return _pageLabels;
            }
        }
        /// <summary>
        /// Depth-first pre-order walk: yields root if it is a T, then every match in each child
        /// subtree in order.
        /// </summary>
        private IEnumerable<T> FlattenControls<T>(Control root) where T : Control
        {
            if (root is T)
                yield return (T)root;
            if (root.HasControls())
                foreach (Control control in root.Controls)
                    foreach (T c in FlattenControls<T>(control))
                        yield return c;
        }
        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            if (Validators.Count(pv => pv.EnableClientScript) > 0)
            {
                Page.ClientScript.RegisterClientScriptInclude("MagValidationSummaryOverrideFunc", Page.ClientScript.GetWebResourceUrl(GetType(), "Melreza.WebStore.Extranet.Web.UI.WebControls.ValidationSummary.js"));
                Page.ClientScript.RegisterStartupScript(GetType(), "MagValidationSummaryOverride", "msvOverride();", true);
            }
        }
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);

            // Writes the attribute mvs with the value "True", which is bool.ToString output.
            writer.AddAttribute("mvs", true.ToString());
        }
        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            // Cast is deferred over the live key collection, so each Contains check below also
            // sees keys added earlier in this same pass.
            var viewStateKeys = ViewState.Keys.Cast<string>();
            Validators.ToList().ForEach(validator =>
            {
                // ControlToValidate is resolved in the validator's naming container. A control
                // that is missing or is not a WebControl is skipped.
                var validatedControl = validator.NamingContainer.FindControl(validator.ControlToValidate) as WebControl;
                if (validatedControl != null)
                {
                    // True when no other validator on the same control ID is invalid. With no such
                    // validators, All returns true.
                    bool othersValidatorsAreValid = Validators.Where(v => v != validator && v.ControlToValidate == validatedControl.ID).All(v => v.IsValid);
                    string viewStateKeyColor = validatedControl.ID + "BorderColor";
                    string viewStateKeyWidth = validatedControl.ID + "BorderWidth";
                    string viewStateKeyStyle = validatedControl.ID + "BorderStyle";
                    if (!validator.IsValid)
                    {
                        // Saved only once, so a control already highlighted by an earlier
                        // validator keeps its real original value in view state.
                        if (!viewStateKeys.Contains(viewStateKeyColor))
                        {
                            ViewState[viewStateKeyColor] = validatedControl.BorderColor;
                        }
                        if (!viewStateKeys.Contains(viewStateKeyWidth))
                        {
                            ViewState[viewStateKeyWidth] = validatedControl.BorderWidth;
                        }
                        if (!viewStateKeys.Contains(viewStateKeyStyle))
                        {
                            ViewState[viewStateKeyStyle] = validatedControl.BorderStyle;
                        }
                        validatedControl.BorderColor = validator.ForeColor;
                        validatedControl.BorderWidth = Unit.Pixel(1);
                        validatedControl.BorderStyle = BorderStyle.Solid;
                    }
                    else if (othersValidatorsAreValid)
                    {
                        // Keys are never removed, so later failures keep the first saved originals
                        // instead of overwriting them.
                        if (viewStateKeys.Contains(viewStateKeyColor))
                        {
                            validatedControl.BorderColor = (Color)ViewState[viewStateKeyColor];
                        }
                        if (viewStateKeys.Contains(viewStateKeyWidth))
                        {
                            validatedControl.BorderWidth = (Unit)ViewState[viewStateKeyWidth];
                        }
                        if (viewStateKeys.Contains(viewStateKeyStyle))
                        {
                            validatedControl.BorderStyle = (BorderStyle)ViewState[viewStateKeyStyle];
                        }
                    }
                    // Matches labels by AssociatedControlID, and each label is handled once per
                    // validator of the control.
                    PageLabels.Where(pl => pl.AssociatedControlID == validatedControl.ID).Distinct().ToList().ForEach(relatedLabel =>
                    {
                        string viewStateKeyColorLabel = relatedLabel.ID + "LastColor";
                        if (!validator.IsValid)
                        {
                            if (!viewStateKeys.Contains(viewStateKeyColorLabel))
                            {
                                ViewState[viewStateKeyColorLabel] = relatedLabel.ForeColor;
                            }
                            relatedLabel.ForeColor = validator.ForeColor;
                        }
                        else if (viewStateKeys.Contains(viewStateKeyColorLabel) && othersValidatorsAreValid)
                        {
                            // Example: with two validators on one field where only the second
                            // fails, the first one leaves the label as is, and the second colors
                            // it.
                            relatedLabel.ForeColor = (Color)ViewState[viewStateKeyColorLabel];
                        }
                    });
                }
            });
        }
    }
}
