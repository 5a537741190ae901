/*
 * Non-generic list of plugin entries with typed add, remove and lookup.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Types
{
    public class AvailablePlugins : CollectionBase
    {
        public void Add(AvailablePlugin pluginToAdd)
        {
            this.List.Add(pluginToAdd);
        }
        public void Remove(AvailablePlugin pluginToRemove)
        {
            this.List.Remove(pluginToRemove);
        }
        /// <summary>
        /// Returns the first entry whose plugin Name or assembly path equals the argument exactly,
        /// case included, or null if none does; every entry visited needs a non-null Instance.
        /// </summary>
        public AvailablePlugin Find(string pluginNameOrPath)
        {
            AvailablePlugin plugin = null;
            foreach (AvailablePlugin p in List)
            {
                if (p.Instance.Name.Equals(pluginNameOrPath) || p.AssemblyPath.Equals(pluginNameOrPath))
                {
                    plugin = p;
                    break;
                }
            }
            return plugin;
        }
    }
}
