namespace System.Win32
{
	/// <summary>Fensterklassen- und Fensterstile (Werte aus winuser.h), wie TzFormArrowsReadOnly sie in CreateParams setzt.</summary>
	public enum CS_CLASSSTYLE : uint
	{
		CS_DBLCLKS = 0x0008
	}

	public enum WS_STYLE : uint
	{
		WS_CHILD = 0x40000000,
		WS_VISIBLE = 0x10000000,
		WS_CLIPSIBLINGS = 0x04000000,
		WS_CLIPCHILDREN = 0x02000000
	}

	public enum WS_STYLE_EX : uint
	{
		WS_EX_TOOLWINDOW = 0x00000080
	}
}
