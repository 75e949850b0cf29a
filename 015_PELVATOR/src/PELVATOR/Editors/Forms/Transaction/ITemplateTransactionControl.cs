/*
 * Extends IQFocusControl for a transaction form with a template mode, entered by InitTemplateMode
 * and left by DoneTemplateMode; it also holds template and add control lists, an AllowAdd flag,
 * and a SaveTemplate event.
 */
namespace PelvaTor
{
    using System;
    using System.Collections.Generic;

    using System.Windows.Forms;

    public interface ITemplateTransactionControl : IQFocusControl
    {
        List<Control> TemplateControls { get; }
        List<Control> AddControls { get; }

        Boolean AllowAdd { get; set; }
        void CheckAllowAdd();

        void InitTemplateMode();
        void DoneTemplateMode();

        void CheckTextForAutoReplace( TextBox textBox );

        event EventHandler SaveTemplate;
    }

}
