/*
 * Base host that keeps the run mode and arguments, forwards instance lookup to the plugin
 * services, and broadcasts PluginEvent notifications. Subscriptions change without locks, and
 * FireEvent invokes whatever delegate list is current at the moment it is called.
 */
using System;
using System.Collections.Generic;
using PluginInterface;

namespace PluginInterface
{
    public abstract class PluginHostBase : IPluginHost
    {
        #region Variabler
        private RunMode _runMode;
        private string[] _args;
        private PluginEvent _event;
        #endregion
        #region Properties
        public abstract PluginServices.IPluginServices PluginServices { get; }
        #endregion
        #region IPluginHost Members
        public virtual IPlugin GetInstance(Type type)
        {
            return PluginServices.GetInstance(type);
        }
        public RunMode RunMode
        {
            get
            {
                return _runMode;
            }
            set
            {
                _runMode = value;
            }
        }
        public string[] Arguments
        {
            get
            {
                return _args;
            }
            set
            {
                _args = value;
            }
        }
        public abstract string GetPartialArg(string startsWith, string[] args);
        public void FireEvent(object sender, PluginEventArgs e)
        {
            // Copying to a local first means that a handler removed on another thread after the
            // null check cannot turn the call into a null invocation.
            PluginEvent handler = _event;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        public virtual bool InitLogging()
        {
            return false;
        }

        public event PluginEvent PluginEvent
        {
            add
            {
                PluginEvent handler = _event;
                PluginEvent current;
                // Lock-free update: build the combined delegate from the snapshot and store it
                // only if _event still equals that snapshot. If another thread changed it first,
                // CompareExchange returns the newer value and the loop retries with it, so no
                // subscription is lost. Combining with a null snapshot yields just value.
                do
                {
                    current = handler;
                    PluginEvent new_handler = (PluginEvent)Delegate.Combine(current, value);
                    handler = System.Threading.Interlocked.
                        CompareExchange(ref _event, new_handler, current);
                } while (handler != current);
            }
            remove
            {
                PluginEvent handler = _event;
                PluginEvent current;
                do
                {
                    current = handler;
                    // Same retry loop as add; removing the last handler leaves _event null.
                    PluginEvent new_handler = (PluginEvent)Delegate.Remove(current, value);
                    handler = System.Threading.Interlocked.
                        CompareExchange(ref _event, new_handler, current);
                } while (handler != current);
            }
        }
        public abstract bool StartPluginByName(string Name);
        #endregion
    }
}
