/*
 * Looks up, adds, removes and updates named ObbenixInstance entries in the instance list of server
 * settings, and persists each change through the settings provider. Lookups go through
 * SettingsExtension, and the provider overload delegates to it. Add and remove reload the settings
 * first, then edit the in-memory list and save. Update works on the settings the provider already
 * holds, without reloading. Each method that changes settings logs any exception under its own
 * method name and rethrows it.
 */
using System;
using System.Collections.Generic;
using IxtaVik;
using JalraRex.Configurations;

namespace JalraRex
{
    public static class SettingsExtension
    {
        /// <summary>
        /// Returns the first instance whose NameIs matches, or null when none does, because Find
        /// yields the default value when nothing matches.
        /// </summary>
        public static ObbenixInstance GetInstanceByName(this IServerSettings settings, string instanceName)
        {
            return settings.Instances.Find(x => x.NameIs(instanceName));
        }
    }

    public static class SettingsProviderExtension
    {
        public static ObbenixInstance GetInstanceByName(this ISettingsProvider settingsProvider, string instanceName)
        {
            return settingsProvider.Settings.GetInstanceByName(instanceName);
        }
        /// <summary>
        /// Save a new InstanceSetting
        /// </summary>
        public static void NewInstanceSettings(this ISettingsProvider settingsProvider, ObbenixInstance instance)
        {
            try
            {
                // Reloading first means the duplicate check and the add both run against the
                // stored state rather than an earlier in-memory copy.
                settingsProvider.LoadSettings();
                IServerSettings setting = settingsProvider.Settings;

                foreach (ObbenixInstance existingInst in setting.Instances)
                {
                    if (existingInst.NameIs(instance.Name))
                        throw new Exception($"Obbenix Instance '{instance.Name}' allready exists");
                }
                var newInst = instance.Clone();
                setting.Instances.Add(newInst);
                settingsProvider.SaveSettings();
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("SettingsProviderExtension.NewInstanceSettings", ex);
                // A bare throw keeps the original stack trace for callers after logging.
                throw;
            }
        }

        public static void RemoveInstanceSettings(this ISettingsProvider settingsProvider, string instanceName)
        {
            try
            {
                settingsProvider.LoadSettings();
                IServerSettings setting = settingsProvider.Settings;
                foreach (ObbenixInstance tmp in setting.Instances)
                {
                    if (tmp.NameIs(instanceName))
                    {
                        // Returning right after Remove ends the loop before it goes on over the
                        // changed list, so only the first matching entry is removed.
                        setting.Instances.Remove(tmp);
                        settingsProvider.SaveSettings();
                        return;
                    }
                }
                throw new Exception($"Obbenix Instance '{instanceName}' not found");
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("SettingsProviderExtension.RemoveInstanceSettings", ex);
                throw;
            }
        }

        /// <summary>
        /// Save the changes in instance (Must be unique).
        /// </summary>
        /// <param name="instance">New setting.</param>
        /// <param name="dbSettingsHandler">Method will be called after saving the settings</param>
        public static void SaveInstanceSettings(this ISettingsProvider settingsProvider, ObbenixInstance instance, Action<ObbenixInstance> dbSettingsHandler = null)
        {
            try
            {
                foreach (ObbenixInstance tmp in settingsProvider.Settings.Instances)
                {
                    if (tmp.NameIs(instance.Name))
                    {
                        // The stored entry stays in the list and is updated in place through
                        // CopyFieldsTo, so holders of that entry object keep the same reference.
                        instance.CopyFieldsTo(tmp);
                        settingsProvider.SaveSettings();

                        // The handler runs only after the save has succeeded, and it receives the
                        // caller's instance rather than the stored entry.
                        if (dbSettingsHandler != null)
                        {
                            dbSettingsHandler(instance);
                        }

                        return;
                    }
                }
                throw new Exception($"Obbenix Instance '{instance.Name}' not found");
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("SettingsProviderExtension.SaveInstanceSettings", ex);
                throw;
            }
        }
    }
}
