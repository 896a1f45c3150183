// Client side of Melreza.WebStore.Extranet.Web.UI.WebControls.ValidationSummary: outlines the
// invalid validated controls and colours their labels, as the control does on the server.
function msvOverride() {
    if (typeof (ValidationSummaryOnSubmit) != "function" || window.msvBaseSummary) return;
    window.msvBaseSummary = ValidationSummaryOnSubmit;
    ValidationSummaryOnSubmit = function (validationGroup) {
        window.msvBaseSummary(validationGroup);
        if (typeof (Page_ValidationSummaries) == "undefined" || typeof (Page_Validators) == "undefined") return;
        for (var s = 0; s < Page_ValidationSummaries.length; s++) {
            var summary = Page_ValidationSummaries[s];
            if (summary.getAttribute("mvs") != "True" || !IsValidationGroupMatch(summary, validationGroup)) continue;
            var targets = {};
            for (var i = 0; i < Page_Validators.length; i++) {
                var validator = Page_Validators[i];
                if (!IsValidationGroupMatch(summary, validator.validationGroup) || !validator.controltovalidate) continue;
                var target = targets[validator.controltovalidate] || (targets[validator.controltovalidate] = { color: "", valid: true });
                // Mono's validation script keeps the result in _isvalid, ASP.NET's in isvalid.
                var isValid = validator._isvalid !== undefined ? validator._isvalid : validator.isvalid;
                if (!isValid && target.valid) {
                    target.valid = false;
                    target.color = validator.style.color;
                }
            }
            for (var id in targets) msvOutline(id, targets[id]);
        }
    };
}

function msvOutline(id, target) {
    var control = document.getElementById(id);
    if (!control) return;
    if (control.msvBorder === undefined)
        control.msvBorder = [control.style.borderColor, control.style.borderWidth, control.style.borderStyle];
    var border = target.valid ? control.msvBorder : [target.color, "1px", "solid"];
    control.style.borderColor = border[0];
    control.style.borderWidth = border[1];
    control.style.borderStyle = border[2];
    var labels = document.getElementsByTagName("label");
    for (var i = 0; i < labels.length; i++) {
        if (labels[i].htmlFor != id) continue;
        if (labels[i].msvColor === undefined) labels[i].msvColor = labels[i].style.color;
        labels[i].style.color = target.valid ? labels[i].msvColor : target.color;
    }
}
