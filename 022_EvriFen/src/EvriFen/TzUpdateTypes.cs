using System;
using IxtaVik;

namespace EvriFen
{
    /// <summary>
    /// Arbeitsschritte des Update-Managers. TzText: Kommandozeilenargument (-install ...),
    /// das Action-Attribut liefert die Aktion (TzUpdateAction.GetAction).
    /// </summary>
    public enum TzUpdateMode
    {
        None = 0,
        [TzText("check"), TzModeMessage("Check for updates"), TzCheckForUpdatesAction]
        CheckForUpdate,
        [TzText("download"), TzModeMessage("Download updates"), TzTempDownloadingAction]
        TempDownloading,
        [TzText("serverdownload"), TzModeMessage("Download updates from the server"), TzServerDownloadingAction]
        ServerDownloading,
        [TzText("repair"), TzModeMessage("Download updates for repair"), TzRepearAction]
        RepearDownloading,
        [TzText("setup"), TzModeMessage("Download setup"), TzSetupDownloadingAction]
        SetupDownloading,
        [TzText("install"), TzModeMessage("Install updates"), TzInstallAction]
        Install,
        [TzText("configure"), TzModeMessage("Configure updates"), TzConfigureAction]
        Configure,
        [TzText("finish"), TzModeMessage("Finish update"), TzFinishAction]
        Finish,
        // ohne eigene Aktion und ohne Argument: TzFormUpdateManager zeigt dafür TzUpdateWizard
        [TzModeMessage("Update wizard")]
        UpdateWizard,
    }

    /// <summary>Schalter ohne Wert: -auto, -rollback</summary>
    public enum TzUpdateCommandArg
    {
        [TzText("auto")] auto,
        [TzText("rollback")] rollback,
    }

    /// <summary>Argumente mit Wert: -login="..." -pass="..." -server="..." -passkey="..."</summary>
    public enum TzValueCommandArg
    {
        none = 0,
        [TzText("login")] login,
        [TzText("pass")] pass,
        [TzText("server")] server,
        [TzText("passkey")] passkey,
    }

    /// <summary>Zustand einer Aktion (BackgroundWorker-Auftrag)</summary>
    public enum TzUpdateState
    {
        Init,
        Process,
        Commit,
        Rollback,
    }

    public enum TzItemActionKind
    {
        Copy,
        Install,
        UnInstall,
        Remove,
        Backup,
        Restore,
    }

    public enum TzItemActionMode
    {
        Begin,
        Process,
        End,
    }

    /// <summary>Bild oben links im Fenster</summary>
    public enum TzPictureKind
    {
        None,
        Static,
        Update,
    }

    public delegate void TzUpdateItemActionEventHandler(UpdateItemEventsArgs e);
    public delegate void TzActionStateChanged(ActionStateEventsArgs e);
    public delegate void TzActionProgressChanged(ActionProgressEventsArgs e);

    public class ActionStateEventsArgs : EventArgs
    {
        public readonly bool IsBegin;
        public readonly TzUpdateState State;

        public ActionStateEventsArgs(bool isBegin, TzUpdateState state)
        {
            IsBegin = isBegin;
            State = state;
        }
    }

    public class ActionProgressEventsArgs : EventArgs
    {
        public readonly int ProcessPercent;
        public readonly UpdateItemEventsArgs ItemArgs;

        public ActionProgressEventsArgs(int processPercent, UpdateItemEventsArgs itemArgs)
        {
            ProcessPercent = processPercent;
            ItemArgs = itemArgs;
        }
    }

    /// <summary>Abbruch durch den Benutzer; die Aktion wird zurückgesetzt</summary>
    public class TzUpdateCancelationException : Exception
    {
    }

    #region Attribute der Enums

    /// <summary>Texte eines Enum-Eintrags (Kommandozeile)</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TzTextAttribute : Attribute
    {
        public TzTextAttribute(params string[] text)
        {
            Text = text;
        }

        public string[] Text { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TzModeMessageAttribute : Attribute
    {
        public TzModeMessageAttribute(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TzStatusStringAttribute : Attribute
    {
        public TzStatusStringAttribute(int localizationID)
        {
            LocalizationID = localizationID;
        }

        public int LocalizationID { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TzDescriptionAttribute : Attribute
    {
        public TzDescriptionAttribute(int localizationID)
        {
            LocalizationID = localizationID;
        }

        public int LocalizationID { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TzStringAttribute : Attribute
    {
        public TzStringAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    #endregion
}
