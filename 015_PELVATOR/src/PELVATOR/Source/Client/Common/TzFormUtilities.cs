namespace EInvoice.DownloadInvoiceReference
{
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetArchiveListCompletedEventHandler(object sender, GetArchiveListCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetInvoiceByIDCompletedEventHandler(object sender, GetInvoiceByIDCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetInvoiceListWithIDsCompletedEventHandler(object sender, GetInvoiceListWithIDsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetInvoicesArchiveCompletedEventHandler(object sender, GetInvoicesArchiveCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetInvoicesCompletedEventHandler(object sender, GetInvoicesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetOpenListCompletedEventHandler(object sender, GetOpenListCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetPDFArchiveCompletedEventHandler(object sender, GetPDFArchiveCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetPDFCompletedEventHandler(object sender, GetPDFCompletedEventArgs e);
}

namespace PelvaTor
{
    using System;

    using EInvoice.DownloadInvoiceReference;

    /// <summary>
    /// Ergebnis der Abfrage einer Rechnung anhand ihrer ID.
    /// </summary>
    public delegate void GetInvoiceByIDHandler(DownloadFile file, Exception ex);

    /// <summary>
    /// Ergebnis der Abfrage der Rechnungsliste mit IDs.
    /// </summary>
    public delegate void GetInvoiceListWithIDsHandler(InvoiceReportWithID[] collList, Exception ex);
}
