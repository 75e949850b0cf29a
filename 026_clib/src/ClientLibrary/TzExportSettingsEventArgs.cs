/*
 * Holds export settings as an event payload: a path, an index and three save-related flags, each a
 * read/write property over its own private field, so a receiver can change values on the same
 * instance.
 */
using System;

namespace IxtaVik {
    public class TzExportSettingsEventArgs : EventArgs {
        public String ExportPath {
          get { return exportPath; }
          set { exportPath = value; }
        }
        public int Index {
          get { return index; }
          set { index = value; }
        }
        public bool OpenAfterSave {
          get { return openAfterSave; }
          set { openAfterSave = value; }
        }
        public bool NeedSaveLocally {
          get { return needSaveLocally; }
          set { needSaveLocally = value; }
        }
        public bool SaveLocally {
          get { return saveLocally; }
          set { saveLocally = value; }
        }
        /// <summary>
        /// Starts as an empty string rather than null, so an instance built with the parameterless
        /// constructor returns an empty ExportPath.
        /// </summary>
        private String exportPath = string.Empty;
        private int index;
        private bool openAfterSave;
        private bool needSaveLocally;
        private bool saveLocally;

        public TzExportSettingsEventArgs() {
        }

        /// <summary>
        /// Stores each argument as given, without checks, so a null path here replaces the empty
        /// default.
        /// </summary>
        public TzExportSettingsEventArgs(string exportPath, int index,
               bool openAfterSave, bool needSaveLocally, bool saveLocally) {
          this.exportPath = exportPath;
          this.index = index;
          this.openAfterSave = openAfterSave;
          this.needSaveLocally = needSaveLocally;
          this.saveLocally = saveLocally;
        }
    } // TzExportSettingsEventArgs
}
