/*
 * Attributes describing a command: its enum, localized name, access area and method, and flags for
 * timestamp checks, SQL connection, exception handling, modification, locking and async running.
 * The main constructor derives the flags from its arguments and from the SAR info of the access
 * area. The subclasses fix some arguments, or set the lock or async flag after the base
 * constructor has run.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzCommandAttribute.
	/// </summary>
	public class TzCommandAttribute : Attribute
	{
		public readonly TzCommand Cmd;
		public readonly string Name;
		/// <summary>
		/// Given Access Area
		/// </summary>
		public readonly TzAccessArea AccessArea;
		/// <summary>
		/// Given Method on given Access Area
		/// </summary>
		public readonly TzAccessMethod AccessMethod;
		public readonly bool IsModify;
		/// <summary>
		/// SAR Informations
		/// </summary>
		public readonly TzSarInfo SarInfo;

		public readonly bool IsCheckLastTimeStamp;
		public readonly bool IsSqlConnection;
		public readonly bool IsHandleException;

		/// <summary>
		/// Protected so that subclasses can set them after the base constructor; no public
		/// constructor here sets them, so they are false unless a subclass changes them.
		/// </summary>
		protected bool withLock;
		protected bool isAsync;
		public bool IsAsync      { get { return isAsync; } }

		public bool WithLock
		{
			get { return withLock; }
		}

		/// <summary>
		/// Leaves every field at its default and is reachable only from subclasses.
		/// </summary>
		protected TzCommandAttribute()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TzCommandAttribute"/> class.
		/// </summary>
		/// <param name="cmd">Enum of Command in xml file</param>
		/// <param name="accessArea">Given Access area</param>
		/// <param name="accessMethod">Given Method to given area</param>
		/// <param name="isCheckLastTimeStamp">Whether to handle timestamps while communicating with client</param>
		/// <param name="isSqlConnection">Whether command is handling queryes or other taks</param>
        /// <param name="isHandleException">Whether command tries to handle errors by itself</param>
        public TzCommandAttribute(TzCommand cmd, TzAccessArea accessArea, TzAccessMethod accessMethod, bool isCheckLastTimeStamp = false, bool isSqlConnection = true, bool isModify = false, bool isHandleException = false)
		{
			this.Cmd = cmd;
			// Name is resolved once, at construction, and is what ToString returns.
			this.Name = TzLocalization.GetEnumText(cmd, false);
			this.AccessArea = accessArea;
			this.AccessMethod = accessMethod;
			this.IsModify = isModify;
			// Starts false; the requested timestamp check only survives when the area is NONE or
			// the area's SAR kind is ClientRights.
			this.IsCheckLastTimeStamp = false;
			this.IsSqlConnection = isSqlConnection;
            this.IsHandleException = isHandleException;

    		if (AccessArea != TzAccessArea.NONE)
			{
				// SarInfo is only fetched for a real area; with TzAccessArea.NONE it keeps its
				// default value.
				TzAccessAreaAttribute accessAreaAttr = TzAttributProvider.GetAccessAreaAttribute(AccessArea);
				this.SarInfo = accessAreaAttr.sarInfo;


				// SAR handling
				if (SarInfo.kind == TzSarKind.ClientRights)
				{
					this.IsCheckLastTimeStamp = isCheckLastTimeStamp;
				}

                // Any INSERT, UPDATE or DELETE bit in AccessMethod marks the command as modifying
                // whatever isModify says; the loop stops at the first shared bit.
                foreach (TzAccessMethod method in TzFilter.EmptyFilter | TzAccessMethod.INSERT | TzAccessMethod.UPDATE | TzAccessMethod.DELETE)
				{
					if (Convert.ToBoolean(method & AccessMethod))
					{
						IsModify = true;
						break;
					}
				}

			}
			else
			{
				this.IsCheckLastTimeStamp = isCheckLastTimeStamp;
			}

            // With no access method the modify flag is rebuilt from the timestamp flag and the
            // argument, e.g. area NONE, method NONE, isCheckLastTimeStamp true and isModify false
            // gives IsModify true.
            if (AccessMethod == TzAccessMethod.NONE)
            {
                IsModify = IsCheckLastTimeStamp || isModify;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Command without area or method; isSqlConnection is false here, unlike the three-argument
        /// overload, and IsModify ends up false.
        /// </summary>
        public TzCommandAttribute(TzCommand cmd) : this(cmd, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)
        {            
        }

        /// <summary>
        /// Same as the main constructor with its defaults: no timestamp check, SQL connection on,
        /// and not modifying unless the method carries a modifying bit.
        /// </summary>
        public TzCommandAttribute(TzCommand cmd, TzAccessArea accessArea, TzAccessMethod method)
			: this(cmd, accessArea, method, false, true, false, false)
        {           
        }
	}

	public class TzModifyCommandAttribute : TzCommandAttribute
    {
        /// <summary>
        /// Passes isModify true, and every path in the base constructor keeps it true, so IsModify
        /// always ends true.
        /// </summary>
        public TzModifyCommandAttribute(TzCommand cmd, TzAccessArea accessArea, TzAccessMethod method, bool isCheckLastTimeStamp = false, bool isSqlConnection = true) : base(cmd, accessArea, method, isCheckLastTimeStamp, isSqlConnection, true)
        {
        }
    }

	public class TzLockModifyCommandAttribute : TzCommandAttribute
	{
		/// <summary>
		/// Like TzModifyCommandAttribute, and also sets withLock after the base constructor so
		/// WithLock reads true.
		/// </summary>
		public TzLockModifyCommandAttribute(TzCommand cmd, TzAccessArea accessArea, TzAccessMethod method, bool IsCheckLastTimeStamp = false, bool IsSqlConnection = true) : base(cmd, accessArea, method, IsCheckLastTimeStamp, IsSqlConnection, true)
		{
			this.withLock = true;
		}
	}

	public class TzAsyncCommandAttribute : TzCommandAttribute
	{
		/// <summary>
		/// Sets isAsync after the base constructor; IsModify is passed through unchanged.
		/// </summary>
		public TzAsyncCommandAttribute(TzCommand cmd, TzAccessArea accessArea, TzAccessMethod method, bool IsCheckLastTimeStamp = false, bool IsSqlConnection = true, bool IsModify = false) : base(cmd, accessArea, method, IsCheckLastTimeStamp, IsSqlConnection, IsModify)
		{
			this.isAsync = true;
		}

	}

    public class TzExCommandAttribute : TzCommandAttribute
    {
        /// <summary>
        /// Fixes the timestamp check off and the SQL connection on, and forwards only the exception
        /// handling flag.
        /// </summary>
        public TzExCommandAttribute(TzCommand cmd, TzAccessArea accessArea, TzAccessMethod method, bool isHandleException = false)
            : base(cmd, accessArea, method, false, true, false, isHandleException)
        {
        }
    }
}
