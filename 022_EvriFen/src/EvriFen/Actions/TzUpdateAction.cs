/*
 * Runs one stage of a multi-process update as a chain of background phases: Init loads the update
 * plan from a connected source, Process runs the update events, Commit finishes, and Rollback
 * undoes the events in reverse. Each phase runs on one shared BackgroundWorker, and the completed
 * handler picks the next step: Init may go on to Process or Rollback, Process leads to Commit,
 * Commit launches the next mode's executable and exits, and Rollback launches the previous mode.
 * Any cancellation or error during a phase is turned into a rollback, unless a rollback had
 * already started. Cancellation goes through the stored DoWorkEventArgs and an exception thrown
 * from progress callbacks. Helpers copy update items with progress reporting, locate the
 * update-manager files for the next process, restore or delete archived files, and stop processes
 * that hold target files.
 */
#region Using Directives

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using IxtaVik;

using System.Runtime.InteropServices;
using Microsoft.Win32;

#endregion

namespace EvriFen
{
    /// <summary>
    /// Derives from Attribute so that GetAction can fetch the instance attached to a TzUpdateMode
    /// value through TzUpdateManager.GetAttribute; subclasses supply the modes, the provider
    /// settings and the update events.
    /// </summary>
    public abstract class TzUpdateAction : Attribute
    {
        #region Fields

        /// <summary>
        /// Built by Connect from SourceProviderSettings and rebuilt after each login retry, so it
        /// stays null until Connect has run.
        /// </summary>
        ITzUpdateFileProvider m_sourceProvider;
        /// <summary>
        /// Built once in the constructor from TargetProviderSettings.
        /// </summary>
        ITzUpdateFileProvider m_targetProvider;
        /// <summary>
        /// Provider and directory of the final install location, taken from the global manager
        /// settings and the application path; GetItemProvider falls back to them.
        /// </summary>
        ITzUpdateFileProvider m_endTargetProvider;
        string m_endTargetDirectory;
        /// <summary>
        /// Set by OnInit on the worker thread; Items, MajorVersion and Updatable read it and give
        /// null, 0 or false until then.
        /// </summary>
        TzUpdateConfig m_config;

        /// <summary>
        /// Set only by Next and read by StartNextProcess to choose the executable and its
        /// arguments.
        /// </summary>
        TzUpdateAction m_nextAction;
        /// <summary>
        /// One worker serves every phase; RunWorkerAsync throws while it is busy, so a new phase
        /// starts only from the completed handler or when the worker is idle.
        /// </summary>
        BackgroundWorker m_actionWorker;

        /// <summary>
        /// Captured in DoWork so that RollBack can abort a phase that has not stopped yet; cleared
        /// in the completed handler.
        /// </summary>
        Thread m_currentWorkerThread;
        /// <summary>
        /// Progress counters; item_OnAction divides completed by total to get the percentage.
        /// </summary>
        int m_currentActionItemCount;
        int m_currentCompletedItems;
        bool m_autoProcess;
        /// <summary>
        /// Set by Init or RollBack; after Process and after Commit it sends control to rollback
        /// instead, and it adds the rollback flag to the next process's arguments.
        /// </summary>
        bool m_rollBack;
        /// <summary>
        /// Arguments of the phase now running, or null between phases; CancelAction marks
        /// cancellation through it and does nothing while it is null.
        /// </summary>
        DoWorkEventArgs workArg;

        /// <summary>
        /// Filled by OnGetUpdateEvent; OnBegin processes the events in list order and OnRollback
        /// undoes them in reverse.
        /// </summary>
        List<TzUpdateEvent> m_updateEvents;
        /// <summary>
        /// Set when a Rollback phase starts, so that a cancelled or failed rollback is reported
        /// instead of starting another rollback.
        /// </summary>
        bool m_alreadyRolledBack;
        bool m_connected;
        #endregion
        #region IncludedFunctions

        /// <summary>
        /// Used by PrepareProcessList to post a quit message to every thread of a process that
        /// holds a target file.
        /// </summary>
        [DllImport("User32.dll")]

        private static extern bool PostThreadMessage(int idThread, int Msg, int wParam, int lParam);
        #endregion
        /// <summary>
        /// Returns the action attached to the mode, or null when the attribute there is not a
        /// TzUpdateAction.
        /// </summary>
        public static TzUpdateAction GetAction(TzUpdateMode mode)
        {
            return TzUpdateManager.GetAttribute(mode, typeof(TzUpdateAction)) as TzUpdateAction;
        }
        public abstract TzUpdateMode Mode
        {
            get;
        }
        /// <summary>
        /// Mode launched by the completed handler after a Rollback phase.
        /// </summary>
        protected abstract TzUpdateMode PreviousMode
        {
            get;
        }
        /// <summary>
        /// Mode launched after a successful Commit; StartNextProcess also compares against it to
        /// choose between the target-side and the source-side executable.
        /// </summary>
        protected abstract TzUpdateMode NextMode
        {
            get;
        }
        /// <summary>
        /// Changed at run time: command-line values and the login dialog in Connect write Login,
        /// Pass, Url and PassKey into it.
        /// </summary>
        internal abstract TzFileProviderSettings SourceProviderSettings
        {
            get;
        }
        internal abstract TzFileProviderSettings TargetProviderSettings
        {
            get;
        }
        /// <summary>
        /// Raised with true when a phase starts and with false when it completes without
        /// cancellation or error.
        /// </summary>
        public event TzActionStateChanged OnActionStateChanged;
        public event TzActionProgressChanged OnProgressChanged;
        /// <summary>
        /// Runs the abstract TargetProviderSettings and the virtual OnGetUpdateEvent from the base
        /// constructor, so these overrides run before the derived constructor body and must not
        /// rely on fields set there.
        /// </summary>
        public TzUpdateAction()
        {
            // Finds the provider attribute attached to the settings' ProviderType value and asks
            // it for a provider built from those settings.
            TzFileProviderAttribute targetProviderAttribute = TzUpdateManager.GetAttribute(TargetProviderSettings.ProviderType, typeof(TzFileProviderAttribute)) as TzFileProviderAttribute;
            m_targetProvider = targetProviderAttribute.GetFileProvider(TargetProviderSettings);

            TzFileProviderAttribute enTargetProviderAttribute = TzUpdateManager.GetAttribute(TzUpdateManagerSettings.targetProviderSettings.ProviderType, typeof(TzFileProviderAttribute)) as TzFileProviderAttribute;
            m_endTargetProvider = enTargetProviderAttribute.GetFileProvider(TzUpdateManagerSettings.targetProviderSettings);
            m_endTargetDirectory = GetEndTargetDirectory();

            // Progress reports and cancellation are enabled because item_OnAction reports
            // percentages and RollBack calls CancelAsync.
            m_actionWorker = new BackgroundWorker();
            m_actionWorker.WorkerReportsProgress = true;
            m_actionWorker.WorkerSupportsCancellation = true;
            m_actionWorker.DoWork += m_actionWorker_DoWork;
            m_actionWorker.ProgressChanged += m_actionWorker_ProgressChanged;
            m_actionWorker.RunWorkerCompleted += m_actionWorker_RunWorkerCompleted;

            m_updateEvents = new List<TzUpdateEvent>();
            // The field is passed by ref so that an override can replace the list; the base
            // version only creates a list when it is null.
            OnGetUpdateEvent(ref m_updateEvents);
        }
        public ITzUpdateFileProvider SourceProvider
        {
            get { return m_sourceProvider; }
        }
        public ITzUpdateFileProvider TargetProvider
        {
            get { return m_targetProvider; }
        }
        public ITzUpdateFileProvider EndTargetProvider
        {
            get { return m_endTargetProvider; }
        }
        /// <summary>
        /// False by default; subclasses override it to show the selection pane.
        /// </summary>
        public virtual bool ShowSelectActionPane
        {
            get { return false; }
        }
        public TzUpdateConfig Config
        {
            get { return m_config; }
        }
        public TzUpdateItemCollection Items
        {
            get
            {
                if (Config != null)
                {
                    return Config.UpdateItems;
                }
                return null;
            }
        }
        public int MajorVersion
        {
            get
            {
                if (Config != null)
                {
                    return Config.MajorVersion;
                }
                return 0;
            }
        }
        /// <summary>
        /// Setting the total also resets the completed count, so a new batch of 5 items starts
        /// again at 0%.
        /// </summary>
        protected int CurrentActionItemCount
        {
            get { return m_currentActionItemCount; }
            set
            {
                m_currentActionItemCount = value;
                m_currentCompletedItems = 0;
            }
        }
        public bool Connected
        {
            get { return m_connected; }
        }
        public bool Updatable
        {
            get { return OnCheckUpdatable(); }
        }
        /// <summary>
        /// Flags are stored and the Init phase started only after a successful connection; when
        /// Connect fails, no phase runs and no state event is raised.
        /// </summary>
        public void Init(bool autoProcess, bool rollBack)
        {
            OnBeforeConnect();
            if (Connect())
            {
                m_autoProcess = autoProcess;
                m_rollBack = rollBack;
                // The start event is raised on the calling thread before the worker runs, and the
                // matching end event comes from the completed handler.
                BeginAction(TzUpdateState.Init);
                m_actionWorker.RunWorkerAsync(TzUpdateState.Init);
            }

        }
        public void Init()
        {
            Init(false, false);
        }

        /// <summary>
        /// Starts the Process phase without checking Connected; it is called by OnAfterInit when
        /// autoProcess is set, or directly by the caller.
        /// </summary>
        public void Begin()
        {
            OnBeforeBegin();
            BeginAction(TzUpdateState.Process);
            m_actionWorker.RunWorkerAsync(TzUpdateState.Process);
        }

        /// <summary>
        /// Normally called from the completed handler once the Process phase has succeeded.
        /// </summary>
        public void Commit()
        {
            BeginAction(TzUpdateState.Commit);
            m_actionWorker.RunWorkerAsync(TzUpdateState.Commit);
        }
        /// <summary>
        /// Marks the run as a rollback and records an error result. While a phase is running, it
        /// only requests cancellation and, if the worker is still busy, aborts the captured thread;
        /// DoWork turns the abort into a cancellation, and the completed handler then starts the
        /// Rollback phase. When idle, it starts the Rollback phase at once.
        /// </summary>
        public void RollBack()
        {
            m_rollBack = true;
            Program.UpdateResult = IxtaVik.TzUpdateResult.Error;
            if (m_actionWorker.IsBusy)
            {
                m_actionWorker.CancelAsync();
                if (m_actionWorker.IsBusy && (m_currentWorkerThread != null))
                {
                    m_currentWorkerThread.Abort();
                    m_currentWorkerThread = null;
                }
                
            }
            else
            {
                BeginAction(TzUpdateState.Rollback);
                m_actionWorker.RunWorkerAsync(TzUpdateState.Rollback);
            }
        }

        public bool Connect()
        {
            // Command-line values are applied before the provider is built, so they override the
            // stored settings on the first attempt.
            FillSourceProviderSettings();
            string error;
            TzFileProviderAttribute sourceProviderAttribute = TzUpdateManager.GetAttribute(SourceProviderSettings.ProviderType, typeof(TzFileProviderAttribute)) as TzFileProviderAttribute;
            m_sourceProvider = sourceProviderAttribute.GetFileProvider(SourceProviderSettings);
            // Repeats until connected; it stops when the provider gives no error text, when the
            // user declines a retry, or when the user cancels the login dialog.
            while (!Connected)
            {
                m_connected = SourceProvider.Connect(out error);
                if (!Connected)
                {
                    if (error == null)
                    {
                        break;
                    }

                    if (MessageBox.Show(error + Environment.NewLine + TzLocalization.CreateText( 275718,"Would you like to connect again"), TzLocalization.CreateText( 275719,"Connection problem"), MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        break;
                    }

                    // The dialog is prefilled with the current credentials and the saved proxy
                    // settings so the user only edits what is wrong.
                    TzFormUpdateLogin updateLogin = new TzFormUpdateLogin();
                    updateLogin.Password = SourceProviderSettings.Pass;
                    updateLogin.User = SourceProviderSettings.Login;
                    updateLogin.Server = SourceProviderSettings.Url;
                    TzUpdateFtpProxySettings.LoadProxyPoperties();
                    updateLogin.UseProxy = TzUpdateFtpProxySettings.UseProxy;
                    updateLogin.ProxyServer = TzUpdateFtpProxySettings.ProxyAddress;
                    updateLogin.Port = TzUpdateFtpProxySettings.Port;

                    if (updateLogin.ShowDialog() != DialogResult.OK)
                    {
                        break;
                    }

                    // The edited values go back into the same settings object, and the proxy
                    // values are saved before the provider is rebuilt.
                    SourceProviderSettings.Pass = updateLogin.Password;
                    SourceProviderSettings.Login = updateLogin.User;
                    SourceProviderSettings.Url = updateLogin.Server;
                    // Clears any pass key taken from the command line once credentials have been
                    // typed in by hand.
                    SourceProviderSettings.PassKey = null;
                    TzUpdateFtpProxySettings.UseProxy = updateLogin.UseProxy;
                    TzUpdateFtpProxySettings.ProxyAddress = updateLogin.ProxyServer;
                    TzUpdateFtpProxySettings.Port = updateLogin.Port;
                    TzUpdateFtpProxySettings.SaveProxyPoperties();

                    // The provider is recreated from the edited settings, so the next Connect call
                    // uses them.
                    sourceProviderAttribute = TzUpdateManager.GetAttribute(SourceProviderSettings.ProviderType, typeof(TzFileProviderAttribute)) as TzFileProviderAttribute;
                    m_sourceProvider = sourceProviderAttribute.GetFileProvider(SourceProviderSettings);
                }
            }

            return Connected;
        }
        /// <summary>
        /// Clears the flag even when no source provider was created.
        /// </summary>
        public void Disconnect()
        {
            if (m_sourceProvider != null)
            {
                m_sourceProvider.Disconnect();
            }
            m_connected = false;
        }
        /// <summary>
        /// Loads the target config and reports whether any item's file name equals the fixed
        /// utility executable name, ignoring case.
        /// </summary>
        bool CheckForUtility()
        {
            TzUpdateConfig targetConfig = new TzUpdateConfig(TargetProviderSettings);
            foreach (TzUpdateItem targetItem in targetConfig.UpdateItems)
            {
                if (targetItem.FileName.ToLower() == "Obbenix Utility.exe".ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        /// <param name="isInstall"></param>
        protected virtual void StartInstallProcess(bool isInstall)
        {
            // Runs the utility at BelraZoPath with a single install or uninstall flag and blocks
            // the calling thread until that process exits.
            ProcessStartInfo processinfo = new ProcessStartInfo() { FileName = TzTypesSettings.BelraZoPath };
            processinfo.Arguments += isInstall ? "-install" : "-uninstall";
            Process utilProcess = Process.Start(processinfo);
            utilProcess.WaitForExit();
            utilProcess.Close();
        }
        protected TzUpdateConfig GetEndTargetConfig()
        {
            return new TzUpdateConfig(TzUpdateManagerSettings.targetProviderSettings);
        }

        #region Event - like Virtual methods

        /// <summary>
        /// Указывает, есть ли по рассматриваемому плану апдейта возможность выполнить обновление.
        /// </summary>
        protected virtual bool OnCheckUpdatable()
        {
            // True only when a config has been loaded and it holds at least one update item.
            return (Config != null) && (Config.UpdateItems != null) && (Config.UpdateItems.Count > 0);
        }
        /// <param name="autoProcess"></param>
        /// <param name="rollback"></param>
        protected virtual void OnAfterInit(bool autoProcess, bool rollback)
        {
            if (rollback)
            {
                RollBack();
            }
            else
            {
                if (autoProcess)
                {
                    Begin();
                }
            }
        }
        /// <summary>
        /// Hook that runs on the calling thread before Connect in Init.
        /// </summary>
        protected virtual void OnBeforeConnect()
        {
        }
        protected virtual void OnBeforeBegin()
        {
        }
        /// <summary>
        /// Runs on the worker thread in the Init phase and reads the update plan through the
        /// connected source provider.
        /// </summary>
        protected virtual void OnInit()
        {
            m_config = new TzUpdateConfig(SourceProvider, SourceProviderSettings);
        }
        /// <summary>
        /// Runs each update event in list order on the worker thread; an exception ends the phase,
        /// and the completed handler then rolls back.
        /// </summary>
        protected virtual void OnBegin()
        {
            foreach (TzUpdateEvent updateEvent in m_updateEvents)
            {
                updateEvent.Process();
            }
        }

        /// <summary>
        /// Waits until no process holds a target file, then runs the utility in install mode and
        /// returns true once it exits.
        /// </summary>
        protected virtual bool UtilitysInstall()
        {
            CheckItemProcesses(TzItemActionKind.Install);
            StartInstallProcess(true);
            return true;
        }

        protected virtual bool UtilitysUnInstall()
        {
            CheckItemProcesses(TzItemActionKind.UnInstall);
            StartInstallProcess(false);
            return true;
        }

        /// <summary>
        /// Called from EndAction for the Init state, before listeners get the end-of-phase event.
        /// </summary>
        protected virtual void OnBeforeEndInitEvent()
        {

        }

        protected virtual void OnCommit()
        {
        }
        /// <summary>
        /// Walks the list backwards so that the last event processed is undone first; with 3 events
        /// the order is index 2, 1, 0.
        /// </summary>
        protected virtual void OnRollback()
        {
            for (int i = m_updateEvents.Count; i > 0; i--)
            {
                m_updateEvents[i - 1].Rollback();
            }
        }
        /// <param name="updateEvents"></param>
        protected virtual void OnGetUpdateEvent(ref List<TzUpdateEvent> updateEvents)
        {
            if (updateEvents == null)
            {
                updateEvents = new List<TzUpdateEvent>();
            }
        }
        /// <summary>
        /// Path of the update-manager executable to launch when moving forward, prepared inside the
        /// target location.
        /// </summary>
        protected virtual string OnGetNextProcessPath()
        {
            return GetProcessPath(TargetProvider, TargetProviderSettings.Directory);
        }
        /// <summary>
        /// Path used when moving to a mode other than NextMode, prepared inside the source
        /// location.
        /// </summary>
        protected virtual string OnGetPrevProcessPath()
        {
            return GetProcessPath(SourceProvider, SourceProviderSettings.Directory);
        }
        #endregion

        #region Private

        /// <summary>
        /// Scans the whole command line for name="value" pairs; for example -server="host" sets Url
        /// to host. Unknown names map to none and are ignored, and a value cannot contain a double
        /// quote.
        /// </summary>
        void FillSourceProviderSettings()
        {
            Regex argsRegEx = new Regex(@"\s*-(?<argName>[\w]+)\s*=\s*\""(?<value>[^""]*)\""\s*");
            foreach (Match match in argsRegEx.Matches(Environment.CommandLine))
            {
                switch (GetValueEnum(match.Groups["argName"].Value))
                {
                    case TzValueCommandArg.login:
                        SourceProviderSettings.Login = match.Groups["value"].Value;
                        break;
                    case TzValueCommandArg.pass:
                        SourceProviderSettings.Pass = match.Groups["value"].Value;
                        break;
                    case TzValueCommandArg.server:
                        SourceProviderSettings.Url = match.Groups["value"].Value;
                        break;
                    case TzValueCommandArg.passkey:
                        SourceProviderSettings.PassKey = match.Groups["value"].Value;
                        break;
                }
            }
        }
        /// <summary>
        /// Casts each integer from 1 up to one less than the number of enum values and compares its
        /// text aliases with the name after trimming; the first match wins, and with no match it
        /// returns none.
        /// </summary>
        TzValueCommandArg GetValueEnum(string argName)
        {
            for (int i = 1; i < Enum.GetValues(typeof(TzValueCommandArg)).Length; i++)
            {
                foreach (String arg in TzUpdateManager.GetEnumText((TzValueCommandArg)i))
                {
                    if (arg.Trim() == argName.Trim())
                    {
                        return (TzValueCommandArg)i;
                    }
                }
            }
            return TzValueCommandArg.none;
        }

        #endregion

        #region Protected

        /// <summary>
        /// The end target is the application path from the type settings.
        /// </summary>
        public static string GetEndTargetDirectory()
        {
            return TzTypesSettings.AppPath;
        }
        /// <param name="nextMode"></param>
        public void Next(TzUpdateMode nextMode)
        {
            m_nextAction = GetAction(nextMode);
            StartNextProcess();
            Application.Exit();
        }

        /// <param name="nextProvider"></param>
        /// <param name="nextProviderDirectory"></param>
        /// <returns></returns>
        protected string GetProcessPath(ITzUpdateFileProvider nextProvider, string nextProviderDirectory)
        {
            TzUpdateItem sourceItem = null;
            ITzUpdateFileProvider sourceProvider = null;
            string sourceDirectory = string.Empty;

            //Если файл обновляемой программы находится в одном из местоположений:
            //-временная директория обрабатываемого источника апдейта
            //-временная директория обрабатываемой цели апдейта
            //-в конечной цели апдейта
            //-Текущая директория запуска обновляемых программ


            if (GetItemProvider(nextProvider, nextProviderDirectory, nextProvider, nextProviderDirectory, TzUpdateItemType.ManagerProgram, ref sourceProvider, ref sourceDirectory, ref sourceItem))
            {
                //если нужно, то копируем его в папку процесса обновления.

                if (FindItem(nextProvider, nextProviderDirectory, TzUpdateItemType.ManagerProgram, true) == null)
                {
                    // After the copy, sourceItem is looked up again so that it refers to the copy
                    // in the next location.
                    if (sourceItem != null)
                    {
                        sourceItem.Copy(TzItemActionKind.Copy, sourceProvider, sourceDirectory, nextProvider, nextProviderDirectory);
                        sourceItem = FindItem(nextProvider, nextProviderDirectory, TzUpdateItemType.ManagerProgram, true);
                    }

                }
            }

            // sourceItem is null here when no location had the manager or when the copy could not
            // be found afterwards.
            if (sourceItem == null)
            {
                throw new FileNotFoundException(TzLocalization.CreateText( 275544,"Can't find Update manager"), Assembly.GetExecutingAssembly().GetName().Name);
            }

            // Each extra item type is copied only when the next location lacks a non-archived item
            // of that type.
            foreach (TzUpdateItemType itemType in new TzUpdateItemType[] { TzUpdateItemType.SysDB, TzUpdateItemType.SysFile, TzUpdateItemType.Symbols })
            {
                if (FindItem(nextProvider, nextProviderDirectory, itemType, true) == null)
                {
                    TzUpdateItem prioritySourceItem = null;

                    if (GetItemProvider(nextProvider, nextProviderDirectory, sourceProvider, sourceDirectory, itemType, ref sourceProvider, ref sourceDirectory, ref prioritySourceItem))
                    {
                        if (sourceItem != null)
                        {
                            prioritySourceItem.Copy(TzItemActionKind.Copy, sourceProvider, sourceDirectory, nextProvider, nextProviderDirectory);
                            prioritySourceItem = FindItem(nextProvider, nextProviderDirectory, itemType, true);
                        }
                    }
                }
            }

            // Returns the manager's full path as built by the next provider.
            return nextProvider.Combine(sourceItem.FullPath, "");
        }
        /// <summary>
        /// Picks the executable by direction: the forward path when the next action's mode is
        /// NextMode, otherwise the backward path. Arguments use the first text alias of each value;
        /// with aliases m and a they become "-m -a", followed by the rollback alias when a rollback
        /// is under way. Nothing starts when no next action was resolved.
        /// </summary>
        void StartNextProcess()
        {
            if (m_nextAction != null)
            {
                string processFilePath = m_nextAction.Mode == NextMode ? OnGetNextProcessPath() : OnGetPrevProcessPath();

                ProcessStartInfo processinfo = new ProcessStartInfo();
                string[] enumText = TzUpdateManager.GetEnumText(m_nextAction.Mode);

                processinfo.Arguments += "-[arg]".Replace("[arg]", enumText[0]);

                processinfo.FileName = processFilePath;
                processinfo.Arguments = processinfo.Arguments + " " + "-[arg]".Replace("[arg]", TzUpdateManager.GetEnumText(TzUpdateCommandArg.auto)[0]);


                if (m_rollBack)
                {
                    processinfo.Arguments = processinfo.Arguments + " " + "-[arg]".Replace("[arg]", TzUpdateManager.GetEnumText(TzUpdateCommandArg.rollback)[0]);
                }
                Process.Start(processinfo);
            }
        }
        /// <param name="nextMode"></param>
        public void StartMode(TzUpdateMode nextMode)
        {
            string[] enumText = TzUpdateManager.GetEnumText(nextMode);
            ProcessStartInfo processinfo = new ProcessStartInfo();

            processinfo.Arguments = processinfo.Arguments + "-[arg]".Replace("[arg]", enumText[0]);
            processinfo.FileName = Application.ExecutablePath;

            Process.Start(processinfo);
            Application.Exit();
        }

        /// <param name="provider"></param>
        /// <param name="directory"></param>
        /// <param name="nonArchived"></param>
        /// <returns></returns>
        protected TzUpdateItem FindItem(ITzUpdateFileProvider provider, string directory, TzUpdateItemType itemType, bool nonArchived)
        {
            TzUpdateItem item = null;

            foreach (TzUpdateItem updateItem in TzUpdateConfig.GetItems(directory, provider))
            {
                if (updateItem.Type == itemType)
                {
                    if (((nonArchived) && (!updateItem.FileInfo.Archived)) || (!nonArchived))
                    {
                        item = updateItem;
                        break;
                    }
                }
            }
            return item;
        }


        /// <summary>
        /// Looks for a non-archived item in this order: priority location, target location, end
        /// target, then the local startup directory. A step is skipped when its provider Equals the
        /// priority provider. On success it sets the ref outputs and returns true; on failure
        /// sourceItem is null and the provider and directory are left unchanged.
        /// </summary>
        private bool GetItemProvider(ITzUpdateFileProvider targertProvider, string targetDirectory, ITzUpdateFileProvider prioritySourceProvider, string priorityDirectory, TzUpdateItemType itemType, ref ITzUpdateFileProvider sourceProvider, ref string sourceDirectory, ref TzUpdateItem sourceItem)
        {
            sourceItem = FindItem(prioritySourceProvider, priorityDirectory, itemType, true);

            if (sourceItem == null)
            {
                //если не прошла проверка новый файл, то ищем старый в директории назначения (текущие файлы) // база , клиент, сервер, ini, mll
                if (!prioritySourceProvider.Equals(targertProvider))
                {
                    sourceItem = FindItem(targertProvider, targetDirectory, itemType, true);
                    if (sourceItem != null)
                    {
                        sourceProvider = targertProvider;
                        sourceDirectory = targetDirectory;
                        return true;
                    }
                }
                //если и это не прошло, то ищем в конечной директории назначения
                if (!prioritySourceProvider.Equals(m_endTargetProvider))
                {
                    sourceItem = FindItem(m_endTargetProvider, m_endTargetDirectory, itemType, true);

                    if (sourceItem != null)
                    {
                        sourceProvider = m_endTargetProvider;
                        sourceDirectory = m_endTargetDirectory;

                        return true;
                    }
                }
                //если и это не прошло, то ищем в текущей местности

                TzLocalUpdateFileProvider updateProvider = new TzLocalUpdateFileProvider();

                sourceItem = FindItem(updateProvider, Application.StartupPath, itemType, true);

                if (sourceItem != null)
                {
                    sourceProvider = updateProvider;
                    sourceDirectory = Application.StartupPath;

                    return true;
                }
            }
            else
            {
                sourceProvider = prioritySourceProvider;
                sourceDirectory = priorityDirectory;

                return true;
            }
            return false;
        }

        #endregion

        #region Events

        /// <summary>
        /// Listeners receive true for started together with the phase.
        /// </summary>
        void BeginAction(TzUpdateState state)
        {
            if (OnActionStateChanged != null)
            {
                OnActionStateChanged(new ActionStateEventsArgs(true, state));
            }
        }
        /// <summary>
        /// Runs in the completed handler; for Init the subclass hook runs before listeners are told
        /// the phase ended.
        /// </summary>
        void EndAction(TzUpdateState state)
        {
            if (state == TzUpdateState.Init)
            {
                OnBeforeEndInitEvent();
            }
            if (OnActionStateChanged != null)
            {
                OnActionStateChanged(new ActionStateEventsArgs(false, state));
            }
        }
        /// <summary>
        /// Forwards the progress to listeners and then checks for cancellation; when called on the
        /// worker thread, such as from CheckItemProcesses, a pending cancel throws out of the
        /// phase.
        /// </summary>
        void PerformProgressChanged(ActionProgressEventsArgs actionProgress)
        {
            if (actionProgress != null)
            {
                if (OnProgressChanged != null)
                {
                    OnProgressChanged(actionProgress);
                }
            }
            CheckCancelation();
        }

        #endregion

        #region Operation 

        /// <param name="items"></param>
        protected bool RestoreFiles(List<TzUpdateItem> items)
        {
            CurrentActionItemCount = items.Count;
            foreach (TzUpdateItem updateItem in items)
            {
                TzUpdateManager.WriteLog("Restore file:" + updateItem.FileName + " version " + (updateItem.FileVersion == null ? "" : updateItem.FileVersion.ToString()));
                updateItem.Restore(TargetProvider,TargetProviderSettings.Directory, TargetProvider,TargetProviderSettings.Directory);
                TargetProvider.CurrentDirectory = updateItem.Directory;
                TargetProvider.DeleteFile(updateItem.FileName);
            }
            return true;
        }
        /// <param name="provider"></param>
        /// <param name="directory"></param>
        /// <returns></returns>
        protected List<TzUpdateItem> GetBackUpedFiles(ITzUpdateFileProvider provider, string directory)
        {
            List<TzUpdateItem> archivedItems = new List<TzUpdateItem>();
            foreach (TzUpdateItem updateItem in TzUpdateConfig.GetItems(directory, provider))
            {
                if (updateItem.FileInfo.Archived)
                {
                    archivedItems.Add(updateItem);
                }
            }
            return archivedItems;
        }
        /// <param name="items"></param>
        protected bool DeleteBackupedFiles(List<TzUpdateItem> items)
        {
            CurrentActionItemCount = items.Count;
            foreach (TzUpdateItem updateItem in items)
            {
                TargetProvider.CurrentDirectory = updateItem.Directory;
                TargetProvider.DeleteFile(updateItem.FileName);
            }
            return true;
        }

        /// <summary>
        /// Removes update items for components with no install key. Client needs the client key;
        /// Server and ServerExtraExecutable need the server key; SysDB and SysFile need the
        /// database key.
        /// </summary>
        protected void FilterNotInstalledItems()
        {
            // Three component keys are opened under HKLM in the 32-bit registry view; a missing
            // key gives null.
            RegistryKey Obbenix_ClientKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"Software\Obbenix Software\Obbenix\Obbenix Client");
            RegistryKey Obbenix_ServerKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"Software\Obbenix Software\Obbenix\Obbenix Server");
            RegistryKey Obbenix_DatabaseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"Software\Obbenix Software\Obbenix\Obbenix Database");

            for (int i = 0; i < Config.UpdateItems.Count; i++)
            {
                TzUpdateItem updateItem = Config.UpdateItems[i];

                if ((updateItem.Type == TzUpdateItemType.Client) && (Obbenix_ClientKey == null))
                {
                    Config.UpdateItems.Remove(updateItem);
                    // The index steps back after a removal so the next item is not skipped: with
                    // [Client, Server] and no client key, i goes back to -1 and the loop then
                    // checks Server at 0.
                    i--;
                }

                if ((updateItem.Type == TzUpdateItemType.Server) && (Obbenix_ServerKey == null))
                {
                    Config.UpdateItems.Remove(updateItem);
                    i--;
                }

                if ((updateItem.Type == TzUpdateItemType.ServerExtraExecutable) && (Obbenix_ServerKey == null))
                {
                    Config.UpdateItems.Remove(updateItem);
                    i--;
                }

                if ((updateItem.Type == TzUpdateItemType.SysDB || updateItem.Type == TzUpdateItemType.SysFile))
                {
                    if (Obbenix_DatabaseKey == null)
                    {
                        Config.UpdateItems.Remove(updateItem);
                        i--;
                    }
                }

            }
        }

        #endregion

        #region ActionClass

        /// <summary>
        /// Runs on the worker thread. The result defaults to the requested state, and the state
        /// selects the phase.
        /// </summary>
        void m_actionWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            workArg = e;
            e.Result = (TzUpdateState)e.Argument;
            try
            {
                m_currentWorkerThread = Thread.CurrentThread;
                // Errors, aborts and cancellation requests all become e.Cancel, so the completed
                // handler takes its rollback path for each of them.
                switch ((TzUpdateState)e.Argument)
                {
                    case TzUpdateState.Init:
                        {
                            OnInit();
                            break;
                        }
                    case TzUpdateState.Process:
                        {
                            OnBegin();
                            break;
                        }
                    case TzUpdateState.Commit:
                        {
                            OnCommit();
                            break;
                        }
                    case TzUpdateState.Rollback:
                        {

                            // The flag is set before any rollback work, so a failure in OnRollback
                            // or Disconnect is treated as a rollback fault.
                            m_alreadyRolledBack = true;
                            OnRollback();
                            Disconnect();
                            break;
                        }
                }

            }
            catch (TzUpdateCancelationException)
            {
                e.Cancel = true;
            }
            catch (ThreadAbortException)
            {
                // ResetAbort stops the abort from being raised again at the end of the catch, so
                // the worker can finish normally and report the cancellation.
                System.Threading.Thread.ResetAbort();
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                TzUpdateManager.WriteLog("Exception:" + Environment.NewLine + ex.Message + Environment.NewLine + "Stack:" + Environment.NewLine + ex.StackTrace);
                MessageBox.Show(message, TzLocalization.CreateText( 275720, "Update Error"));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs after each phase and picks the next one. Result is read only on the non-cancelled
        /// path, because RunWorkerCompletedEventArgs.Result throws when Cancelled is true.
        /// </summary>
        void m_actionWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_currentWorkerThread = null;
            workArg = null;
            if (!e.Cancelled && (e.Error == null))
            {
                TzUpdateState state = (TzUpdateState)e.Result;
                EndAction(state);

                switch (state)
                {
                    case TzUpdateState.Init:
                        {
                            OnAfterInit(m_autoProcess, m_rollBack);
                            break;
                        }
                    // After processing, a requested rollback replaces the commit.
                    case TzUpdateState.Process:
                        {
                            if (!m_rollBack)
                            {
                                Commit();
                            }
                            else
                            {
                                RollBack();
                            }
                            break;
                        }
                    // A successful commit disconnects, launches the NextMode process and exits the
                    // application.
                    case TzUpdateState.Commit:
                        {
                            if (!m_rollBack)
                            {
                                TzUpdateManager.WriteLogWithDate(Mode.ToString() + " finished successful");
                                Disconnect();
                                Next(NextMode);
                            }
                            else
                            {
                                RollBack();
                            }
                            break;
                        }
                    // After a rollback, the previous mode's process is launched and the
                    // application exits.
                    case TzUpdateState.Rollback:
                        {
                            Disconnect();
                            Next(PreviousMode);
                            break;
                        }
                }

            }
            else
            {
                // A first cancellation or error logs and starts a rollback; during a rollback it
                // only reports the error.
                if (!m_alreadyRolledBack)
                {
                    TzUpdateManager.WriteLog("Action canceled");
                    if (e.Error != null)
                    {
                        TzUpdateManager.WriteLog("Error: " + e.Error.Message);
                        MessageBox.Show(e.Error.Message);
                    }
                    TzUpdateManager.WriteLog("Begin rollback");
                    RollBack();
                }
                else
                {
                    if (e.Error != null)
                    {
                        TzUpdateManager.WriteLog("Rollback fault: " + e.Error.Message);
                        MessageBox.Show(TzLocalization.CreateText(275721,"Cannot Rollback updates. Please install Obbenix again :") + Environment.NewLine + e.Error.Message);
                    }
                }
            }
        }


        /// <summary>
        /// Runs on the thread that started the worker, normally the UI thread, and passes the item
        /// details on to listeners.
        /// </summary>
        void m_actionWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PerformProgressChanged(new ActionProgressEventsArgs(e.ProgressPercentage, e.UserState as UpdateItemEventsArgs));
        }
        #endregion

        #region Processes

        /// <summary>
        /// Repeats until no process holds a target file; each pass first reports a Process-mode
        /// progress event with no item, which also checks for cancellation.
        /// </summary>
        protected void CheckItemProcesses(TzItemActionKind actionKind)
        {
            do
            {
                PerformProgressChanged(new ActionProgressEventsArgs(0, new UpdateItemEventsArgs(null, actionKind, TzItemActionMode.Process, 0)));
            } while (!CheckItemsProcessInstall());
        }

        /// <summary>
        /// Finds processes that have a target item loaded as a module, tries to stop them, and asks
        /// the user about any that remain. Abort kills them and Cancel starts a rollback; the
        /// method returns true only when nothing remained, so the loop checks again after either
        /// choice.
        /// </summary>
        bool CheckItemsProcessInstall()
        {
            TzUpdateConfig targetConfig = new TzUpdateConfig(TargetProviderSettings);


            List<Process> lockerProceses = GetLockerProcess(targetConfig.UpdateItems);

            PrepareProcessList(lockerProceses);
            if (lockerProceses.Count > 0)
            {
                DialogResult dlgResult = TzFormLockerProcesses.Show(lockerProceses);

                if (dlgResult == DialogResult.Abort)
                {
                    AbortProcesses(lockerProceses);
                }
                if (dlgResult == DialogResult.Cancel)
                {
                    RollBack();
                }
            }
            return (lockerProceses.Count == 0);
        }
        /// <summary>
        /// Drops this application's own process from the list. For every other process it posts
        /// WM_QUIT to each thread, waits up to 3 seconds, then asks the main window to close or
        /// kills the process. Only processes that are still running stay in the list.
        /// </summary>
        void PrepareProcessList(List<Process> processes)
        {
            for (int i = 0; i < processes.Count; i++)
            {
                Process process = processes[i];

                if (process.MainModule.FileName.ToLower().Trim() == Application.ExecutablePath.ToLower().Trim())
                {
                    processes.Remove(process);
                    // The index steps back after Remove so the element that moved into this slot
                    // is checked too.
                    i--;
                }
                else
                {
                    if (!process.HasExited)
                    {
                        foreach (ProcessThread pT in process.Threads)
                        {
                            PostThreadMessage(pT.Id, 0x12, 0, 0);//WM_QUIT
                        }

                        process.WaitForExit(3000);
                        if (!process.HasExited)
                        {
                            if (!process.CloseMainWindow())
                            {
                                process.Kill();
                            }
                        }
                    }

                    if (process.HasExited)
                    {
                        processes.Remove(process);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Compares the main module path with the given name, ignoring case and surrounding spaces.
        /// </summary>
        bool IsEqualProcess(Process process, string mainModuleName)
        {
            return process.MainModule.FileName.ToLower().Trim() == mainModuleName.ToLower().Trim();
        }
        /// <summary>
        /// For each process still running, tries to close its main window and kills it when there
        /// is no window to close.
        /// </summary>
        void AbortProcesses(List<Process> processes)
        {
            for (int i = 0; i < processes.Count; i++)
            {
                Process process = processes[i];
                if (!process.HasExited && !process.CloseMainWindow())
                {
                    process.Kill();
                }
            }
        }

        /// <summary>
        /// Looks up each item's FullPath among the loaded module paths; the match is exact and
        /// case-sensitive, and each process is added only once.
        /// </summary>
        List<Process> GetLockerProcess(TzUpdateItemCollection items)
        {
            List<Process> lockerProcesses = new List<Process>();
            Process[] processes = Process.GetProcesses();

            Hashtable procItems = GetProcessFiles(processes);

            foreach (TzUpdateItem item in items)
            {
                if (procItems.ContainsKey(item.FullPath))
                {
                    Process proc = procItems[item.FullPath] as Process;
                    if (!lockerProcesses.Contains(proc))
                    {
                        lockerProcesses.Add(proc);
                    }
                }
            }

            return lockerProcesses;
        }
        /// <summary>
        /// Scans every process's modules for the item's path and adds each match to the shared
        /// list; processes whose modules cannot be read are skipped.
        /// </summary>
        bool CheckItemFile(List<Process> allLockerProcesses, TzUpdateItem item, System.Diagnostics.Process[] processes)
        {
            bool lockerItem = false;

            foreach (Process process in processes)
            {
                try
                {
                    if (process.HasExited)
                    {
                        continue;
                    }

                    foreach (ProcessModule module in process.Modules)
                    {
                        if (item.FullPath == module.FileName)
                        {
                            lockerItem = true;
                            if (!allLockerProcesses.Contains(process))
                            {
                                allLockerProcesses.Add(process);
                            }
                            break;
                        }
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    //нельзя проверять Access denied процесс

                }
            }
            return lockerItem;
        }

        /// <summary>
        /// Maps each loaded module path to the first process found with it; exited processes and
        /// processes that refuse access are skipped.
        /// </summary>
        Hashtable GetProcessFiles(Process[] processes)
        {
            Hashtable processFiles = new Hashtable();

            foreach (Process process in processes)
            {
                try
                {
                    if (process.HasExited)
                    {
                        continue;
                    }

                    foreach (System.Diagnostics.ProcessModule module in process.Modules)
                    {
                        if (!processFiles.ContainsKey(module.FileName))
                        {
                            processFiles.Add(module.FileName, process);
                        }
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    //нельзя проверять Access denied процесс

                }
            }
            return processFiles;
        }

        #endregion

        #region Copy subroutines

        /// <summary>
        /// Copies every update item and then, if asked, the config item, and restores archived
        /// files in the target. The total counts the config item whenever it exists: 4 items plus a
        /// config item give 5, so each finished item adds 20%. A pending cancel returns before the
        /// next item and skips the config copy and the restore.
        /// </summary>
        public void CopySourceFiles(TzItemActionKind actionKind, ITzUpdateFileProvider sourceFileProvider, string sourceInitDir, ITzUpdateFileProvider targetFileProvider, string targetInitDir, bool withConfig, bool withRestore)
        {
            TzUpdateManager.WriteLog(actionKind.ToString() + " from " + sourceInitDir + " to " + targetInitDir);
            CurrentActionItemCount = Config.UpdateItems.Count + (m_config.UpdateConfigItem == null ? 0 : 1);
            foreach (TzUpdateItem item in Config.UpdateItems)
            {
                if (m_actionWorker.CancellationPending)
                {
                    TzUpdateManager.WriteLog(actionKind.ToString() + " action canceled");
                    return;
                }
                
                TzUpdateManager.WriteLog("Start " + actionKind.ToString() + " " + item.FileName + " version: " + (item.FileVersion == null ? "" : item.FileVersion.ToString()));

                // Progress and cancellation checks happen in item_OnAction while the copy runs.
                CopyItem(item, actionKind, sourceFileProvider, sourceInitDir, targetFileProvider, targetInitDir);

                TzUpdateManager.WriteLog("Finish " + actionKind.ToString() + " " + item.FileName + " version: " + (item.FileVersion == null ? "" : item.FileVersion.ToString()));
            }

            if (withConfig && (m_config.UpdateConfigItem != null))
            {
                CopyItem(m_config.UpdateConfigItem, actionKind, sourceFileProvider, sourceInitDir, targetFileProvider, targetInitDir);
            }

            if (withRestore)
            {
                RestoreFiles(GetBackUpedFiles(targetFileProvider, targetInitDir));
            }
            TzUpdateManager.WriteLog(actionKind.ToString() + " completed");
        }

        /// <summary>
        /// The handler is attached only for this copy; finally removes it even when the copy
        /// throws, including the cancellation exception thrown from the handler.
        /// </summary>
        public void CopyItem(TzUpdateItem item, TzItemActionKind actionKind, ITzUpdateFileProvider sourceFileProvider, string sourceInitDir, ITzUpdateFileProvider targetFileProvider, string targetInitDir)
        {
            item.OnAction += item_OnAction;
            try
            {
                item.Copy(actionKind, sourceFileProvider, sourceInitDir, targetFileProvider, targetInitDir);
            }
            finally
            {
                item.OnAction -= item_OnAction;
            }
        }


        #endregion

        /// <summary>
        /// Deletes every archived item in the target directory and logs each one; it returns true
        /// unless an exception is thrown.
        /// </summary>
        protected bool RemoveBackupFiles()
        {
            List<TzUpdateItem> items = GetBackUpedFiles(TargetProvider, TargetProviderSettings.Directory);
            foreach (TzUpdateItem updateItem in items)
            {
                TzUpdateManager.WriteLog("Remove backup file: " + updateItem.FileName + " version " + (updateItem.FileVersion == null ? "" : updateItem.FileVersion.ToString()));
                TargetProvider.CurrentDirectory = updateItem.Directory;
                TargetProvider.DeleteFile(updateItem.FileName);
            }
            return true;
        }

        /// <summary>
        /// Counts finished items and reports completed*100/total with integer division, so 2 of 5
        /// reports 40. Nothing is reported without listeners, but cancellation is still checked.
        /// </summary>
        protected void item_OnAction(UpdateItemEventsArgs e)
        {
            if (OnProgressChanged != null)
            {
                if (e.ActionMode == TzItemActionMode.End)
                {
                    m_currentCompletedItems++;
                }

                m_actionWorker.ReportProgress(m_currentCompletedItems * 100 / m_currentActionItemCount, e);
            }
            CheckCancelation();
        }

        /// <summary>
        /// Turns a pending cancel into CancelAction, which throws while a phase is running.
        /// </summary>
        void CheckCancelation()
        {
            if (m_actionWorker.CancellationPending)
            {
                CancelAction();
            }
        }

        /// <summary>
        /// Marks the running phase as cancelled, sets its result to Rollback and throws so the
        /// current work stops; DoWork catches the exception. While no phase is running it does
        /// nothing.
        /// </summary>
        protected void CancelAction()
        {
            if (workArg != null)
            {
                TzUpdateManager.WriteLog("Action canceled");

                workArg.Cancel = true;
                workArg.Result = TzUpdateState.Rollback;

                throw new TzUpdateCancelationException();
            }
        }

    }
}
