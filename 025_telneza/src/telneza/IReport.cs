namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DispIds start at 1 here, and there is no Reset member, unlike the record interfaces.
    /// </summary>
    [ComVisible(true)]
    [Guid("7ABEAD9E-A342-4B89-825F-6A55255C92F7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReport
    {
        /// <summary>
        /// Report group ID.
        /// </summary>
        [DispId(1)]
        Guid ID { get; set; }

        /// <summary>
        /// Report group name.
        /// </summary>
        [DispId(2)]
        string Name { get; set; }

        /// <summary>
        /// Report type.
        /// </summary>
        [DispId(3)]
        int Type { get; set; }
    }
}
