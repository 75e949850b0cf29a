using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace JalraRex.Priterel4
{
    [Serializable]
    [Flags]
    [GeneratedCode("System.Xml", "4.8.3752.0")]
    [XmlType(Namespace = "http://www.priterel.com/")]
    public enum AccessTypesEnum
    {
        ContentExportForPreview = 1,
        ContentExportForPrint = 2,
        ContentExportForView = 4,
        ContentSend = 8,
        ContentSendZipped = 16,
        PropertyExportForView = 32,
        UnknownAccess = 64,
        ContentExport = 128
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.8.3752.0")]
    [XmlType(Namespace = "http://www.priterel.com/")]
    public enum ActionsAllowedEnum
    {
        None = 0,
        CancelCheckout = 1,
        Checkout = 2,
        Delete = 3,
        EditAnnotation = 4,
        EditContent = 5,
        EditProperties = 6,
        SetSecurity = 7,
        ExportToFileSystem = 8,
        Fax = 9,
        Send = 10,
        Print = 11,
        View = 12,
        Execute = 13,
        Checkin = 14,
        ShowVersionsLog = 15,
        ShowModificationLog = 16,
        ShowAccessLog = 17,
        ExcelReport = 18,
        CheckSignature = 19,
        GrantAccessToOtherUsers = 20,
        DeletePreviousVersion = 21,
        Overwrite = 22,
        ChangeName = 23
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.8.3752.0")]
    [XmlType(Namespace = "http://www.priterel.com/")]
    public enum ChangeImportTemplateOptionsEnum
    {
        COPY_ALL = 0,
        TEMPLATE_ONLY = 1,
        COPY_COMPLETED = 2,
        NOTHING = 3
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.8.3752.0")]
    [XmlType(Namespace = "http://www.priterel.com/")]
    public enum CheckOutStateEnum
    {
        NotCheckedOut = 0,
        CheckedOut = 1,
        CheckedOutExclusive = 2,
        Null = 3
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.8.3752.0")]
    [XmlType(Namespace = "http://www.priterel.com/")]
    public enum ColumnAlignEnum
    {
        LEFT = 0,
        CENTER = 1,
        RIGHT = 2
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.8.3752.0")]
    [XmlType(Namespace = "http://www.priterel.com/")]
    public enum FulltextWordRelations
    {
        AND = 0,
        OR = 1
    }
}
