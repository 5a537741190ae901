/*
 * Carries the progress value and status text for one step of a batch task. Each constructor fills
 * a subset of the three values, and the others keep their defaults. Every value stays writable
 * through its property afterwards. It is a plain class and does not derive from EventArgs.
 */
using System;

namespace PluginInterface.Batch {
    public class BatchTaskEventArgs {

        /// <summary>
        /// Defaults are progress 0 and empty strings, so a reader sees null only if a caller passes
        /// null in.
        /// </summary>
        float progress = 0.0F;
        String currentObjectName = String.Empty;
        String message = String.Empty;

        public BatchTaskEventArgs() {
        }

        public BatchTaskEventArgs(float Progress) {
            progress = Progress;
        }

        /// <summary>
        /// Progress stays at its default of 0 with this overload.
        /// </summary>
        public BatchTaskEventArgs(string CurrentObjectName, string Message) {
            currentObjectName = CurrentObjectName;
            message = Message;
        }

        public BatchTaskEventArgs(float Progress, string CurrentObjectName, string Message) {
            progress = Progress;
            currentObjectName = CurrentObjectName;
            message = Message;
        }

        #region Properties

        public float Progress {
            get {
                return progress;
            }
            set {
                progress = value;
            }
        }

        public String CurrentObjectName {
            get {
                return currentObjectName;
            }
            set {
                currentObjectName = value;
            }
        }

        public String Message {
            get {
                return message;
            }
            set {
                message = value;
            }
        }

        #endregion
    }
}
