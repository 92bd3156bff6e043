/*
 * Returns exit code 0 only when the control passed to DropDownControl was created and invoking the
 * designer's first verb leaves two list items; an Application.Idle handler drives each modal step.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

class Tests
{
    static int Main()
    {
        var list = new ListBox();
        var designer = new ComponentDesigner();
        designer.Initialize(list);
        var context = new DesignerEditorContext(designer, null, "Edit Items...");
        var control = new Control();
        bool dropped = false;
        Application.Idle += (s, e) =>
        {
            // OR keeps the flag true once set, as Idle fires repeatedly.
            dropped |= control.Created;
            context.CloseDropDown();
            if (Application.OpenForms.Count > 0)
            {
                Form dialog = Application.OpenForms[0];
                dialog.Controls[3].Text = "one\ntwo";
                ((Button)dialog.Controls[1]).PerformClick();
            }
        };
        context.DropDownControl(control);
        designer.Verbs[0].Invoke();
        return dropped && list.Items.Count == 2 ? 0 : 1;
    }
}
