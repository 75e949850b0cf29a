/*
 * Produces designer code for a bar manager by running the serializer registered for its base type.
 * To that output it adds, for each bar in the top container, a statement that adds the bar back to
 * the container.
 */
using System.ComponentModel.Design.Serialization;
using System.CodeDom;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace PelriDor
{
    public class UIBarManagerSerializer : CodeDomSerializer
    {
        public override object Deserialize(IDesignerSerializationManager manager,
            object codeDomObject)
        {
            // Deserialization is left entirely to the base type's serializer.
            return ((CodeDomSerializer)manager.GetSerializer(typeof(UIBarManager).BaseType,
                typeof(CodeDomSerializer))).Deserialize(manager, codeDomObject);
        }

        public override object Serialize(IDesignerSerializationManager manager,
            object value)
        {
            object codeObject = ((CodeDomSerializer)manager.GetSerializer(
                typeof(UIBarManager).BaseType, typeof(CodeDomSerializer))).Serialize(manager,
                value);
            if (codeObject is CodeStatementCollection)
            {
                CodeStatementCollection statements =
                    (CodeStatementCollection)codeObject;
                // Add statements are only generated when the manager itself can be referenced as
                // an expression.
                if (SerializeToExpression(manager, value) != null)
                {
                    foreach (UIBarBase BarBase in ((UIBarManager)value).TopContainer.Items)
                    {
                        CodeMethodInvokeExpression expression;
                        // Each statement calls a method named "TopContainer.Items.Add" on the this
                        // reference, passing the bar's serialized expression.
                        expression = new CodeMethodInvokeExpression(
                            new CodeMethodReferenceExpression(
                            new CodeThisReferenceExpression(),
                            "TopContainer.Items.Add"));
                        expression.Parameters.Add(
                            SerializeToExpression(manager, BarBase));
                        statements.Add(expression);
                    }
                }
            }
            return codeObject;
        }
    }

}
