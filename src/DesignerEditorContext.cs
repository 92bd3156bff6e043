/*
 * Lets a component designer open a property's UITypeEditor from a designer verb. It passes itself
 * to the editor as the type descriptor context, the service provider and the editor service. The
 * three-argument constructor adds a verb whose handler reads the property's value, sends it
 * through the editor and writes the result back. Services it implements itself are answered with
 * this, and other requests go to the component's site. Drop-downs are shown as a borderless modal
 * form that CloseDropDown closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

internal sealed partial class DesignerEditorContext : ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
{
    internal DesignerEditorContext(ComponentDesigner componentDesigner)
    {
        designer = componentDesigner;
    }

    internal DesignerEditorContext(ComponentDesigner componentDesigner, PropertyDescriptor property)
    {
        designer = componentDesigner;
        collectionProperty = property;
        // With no property given, the component's default property is used only if its type
        // implements ICollection; otherwise collectionProperty stays null and the verb does
        // nothing.
        if (property == null)
        {
            property = TypeDescriptor.GetDefaultProperty(componentDesigner.Component);
            if (property != null && typeof(ICollection).IsAssignableFrom(property.PropertyType))
            {
                collectionProperty = property;
            }
        }
    }

    internal DesignerEditorContext(ComponentDesigner componentDesigner, PropertyDescriptor property, string verbText)
        : this(componentDesigner, property)
    {
        designer.Verbs.Add(new DesignerVerb(verbText, new EventHandler(this.OnVerbInvoked)));
    }

    private ComponentDesigner designer;
    private PropertyDescriptor collectionProperty;
    private Form dropDownForm;

    private void OnVerbInvoked(object sender, EventArgs e)
    {
        if (collectionProperty != null)
        {
            UITypeEditor editor = (UITypeEditor)collectionProperty.GetEditor(typeof(UITypeEditor));
            // The editor's result is always written back, even when it returns the same object.
            collectionProperty.SetValue(Instance, editor.EditValue(this, this, collectionProperty.GetValue(Instance)));
        }
    }

    /// <summary>
    /// Answers ITypeDescriptorContext and IWindowsFormsEditorService requests itself; for an
    /// unsited component, every other request yields null.
    /// </summary>
    public object GetService(Type serviceType) => serviceType.IsInstanceOfType(this) ? this : designer.Component.Site?.GetService(serviceType);

    public IContainer Container => designer.Component.Site?.Container;

    public object Instance => designer.Component;

    public PropertyDescriptor PropertyDescriptor => collectionProperty;

    private IComponentChangeService ChangeService => (IComponentChangeService)GetService(typeof(IComponentChangeService));

    public bool OnComponentChanging()
    {
        ChangeService?.OnComponentChanging(Instance, collectionProperty);
        // Always returns true, so editors are never told the change was refused.
        return true;
    }

    public void OnComponentChanged() => ChangeService?.OnComponentChanged(Instance, collectionProperty, null, null);

    public DialogResult ShowDialog(Form dialog) => dialog.ShowDialog();

    public void DropDownControl(Control control)
    {
        // The form takes the control's size, and ShowDialog blocks until CloseDropDown closes it.
        dropDownForm = new Form { FormBorderStyle = FormBorderStyle.None, Size = control.Size, Controls = { control } };
        dropDownForm.ShowDialog();
    }

    public void CloseDropDown() => dropDownForm?.Close();
}
