using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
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
        if (property == null)
        {
            // With no property given, fall back to the component's default property, but keep it
            // only if its type implements ICollection; otherwise collectionProperty stays null.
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
        // The verb is added only after the chained constructor has set designer and
        // collectionProperty, so OnVerbInvoked sees the resolved property.
        designer.Verbs.Add(new DesignerVerb(verbText, new EventHandler(this.OnVerbInvoked)));
    }
}
