/*
 * Wraps the platform's Application.Current.Properties dictionary as a single shared settings
 * object. Each setting reads its key with a fallback default, and each setter writes the key and
 * raises PropertyChanged. Written values reach storage only when Save is called. Save awaits
 * SavePropertiesAsync and then raises PropertiesSaved. HasValidConnectionConfiguraion and
 * IsConfigured derive readiness from the stored values.
 */
using Pelrimex.AppComm.Core;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public class ApplicationSettings : BindableBase
    {
        /// <summary>
        /// Created on the first Instance access, which needs Application.Current to exist by then.
        /// </summary>
        private static ApplicationSettings instance;

        private IDictionary<string, object> properties;

        private ApplicationSettings(IDictionary<string, object> properties)
        {
            if (properties == null)
            {
                throw new ArgumentNullException("Application.Current.Properties ist null.");
            }

            this.properties = properties;
        }

        public static ApplicationSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    // The first access captures the application's property dictionary, and later
                    // accesses return this same object.
                    instance = new ApplicationSettings(Application.Current.Properties);
                }
                return instance;
            }
        }

        public String ServicesBaseUrl
        {
            get { return ReadValue("", "ServicesBaseUrl"); }

            set
            {
                WriteValue(value, "ServicesBaseUrl");
                RaisePropertyChanged("ServicesBaseUrl");
            }
        }

        public int EmployeeNumber
        {
            get { return ReadValue(0, "EmployeeNumber"); }

            set
            {
                WriteValue(value, "EmployeeNumber");
                RaisePropertyChanged("EmployeeNumber");
            }
        }

        public String Password
        {
            get { return ReadValue("", "Password"); }
            set
            {
                WriteValue(value, "Password");
                RaisePropertyChanged("Password");
            }
        }

        /// <summary>
        /// Fixed to true, so view models always load cached data before live data.
        /// </summary>
        public bool UseCaching
        {
            get
            {
                return true;
            }
        }

        public String StyleConfiguration
        {
            get { return ReadValue("Default", "StyleConfiguration"); }

            set
            {
                WriteValue(value, "StyleConfiguration");
                RaisePropertyChanged("StyleConfiguration");
            }
        }

        /// <summary>
        /// If the key is missing or unparsable, Guid.Parse throws and a new id is generated and
        /// written. CallerMemberName resolves the key to "InstanceUuid". That id persists only
        /// after Save.
        /// </summary>
        public Guid InstanceUuid
        {
            get
            {
                string id = ReadValue((string)null, "InstanceUuid");
                Guid uuid;
                try
                {
                    uuid = Guid.Parse(id);
                }
                catch (Exception)
                {
                    uuid = Guid.NewGuid();
                    WriteValue(uuid.ToString());
                }
                return uuid;
            }
        }

        public int Betriebsanfang
        {
            get { return ReadValue(0, "Betriebsanfang"); }

            set
            {
                WriteValue(value, "Betriebsanfang");
                RaisePropertyChanged("Betriebsanfang");
            }
        }

        public int Betriebsende
        {
            get { return ReadValue(32, "Betriebsende"); }

            set
            {
                WriteValue(value, "Betriebsende");
                RaisePropertyChanged("Betriebsende");
            }
        }

        public int MaxFutureDuties
        {
            get { return ReadValue(30, "MaxFutureDuties"); }

            set
            {
                WriteValue(value, "MaxFutureDuties");
                RaisePropertyChanged("MaxFutureDuties");
            }
        }

        public int FavorizedAccountNumber
        {
            get { return ReadValue(-1, "FavorizedAccountNumber"); }

            set
            {
                WriteValue(value, "FavorizedAccountNumber");
                RaisePropertyChanged("FavorizedAccountNumber");
            }
        }

        /// <summary>
        /// When keyname is omitted, the compiler passes the calling member's name as the key.
        /// </summary>
        private void WriteValue(object value, [CallerMemberName] string keyname = null)
        {
            properties[keyname] = value;
        }

        /// <summary>
        /// Returns default(T), not defaultValue, when the key name or the dictionary is null. A
        /// stored value of another type makes the cast throw, and the catch returns defaultValue.
        /// Example: a boxed long 5 read as int fails to unbox, so the caller gets the default.
        /// </summary>
        private T ReadValue<T>(T defaultValue, [CallerMemberName] string keyname = null)
        {
            if (keyname == null)
                return default(T);

            if (properties == null)
                return default(T);

            try
            {
                return properties.ContainsKey(keyname)
                    ? (T)properties[keyname]
                    : defaultValue;
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }

        /// <summary>
        /// Being async void, callers cannot await it; subscribe to PropertiesSaved to learn when
        /// storage finished.
        /// </summary>
        public async void Save()
        {
            await Application.Current.SavePropertiesAsync();
            RaisePropertiesSaved();
        }

        public bool IsConfigured
        {
            get
            {
                // Also requires MaxFutureDuties above zero; its default is 30.
                return HasValidConnectionConfiguraion && MaxFutureDuties > 0;
            }
        }

        public bool HasValidConnectionConfiguraion
        {
            get
            {
                // An unset EmployeeNumber reads as 0 and fails this check.
                bool userok = EmployeeNumber != 0;
                bool urlok = ServicesBaseUrl != null && Regex.IsMatch(ServicesBaseUrl, @"^https?:\/\/.+\/$");
                return userok && urlok;
            }
        }

        public void Dump(string title = null)
        {
            foreach (string key in properties.Keys)
            {
                object val = Application.Current.Properties[key];
                try
                {
                    val?.GetType().ToString().Replace("System.", "");
                }
                catch { }
            }
        }

        public void Clear()
        {
            // This removes every key, including InstanceUuid, so the next read generates a new
            // device id.
            properties.Clear();

            // Bindings on these properties reread their values and now receive the defaults.
            RaisePropertyChanged("ServicesBaseUrl");
            RaisePropertyChanged("EmployeeNumber");
            RaisePropertyChanged("Password");
            RaisePropertyChanged("Betriebsanfang");
            RaisePropertyChanged("Betriebsende");
            RaisePropertyChanged("MaxFutureDuties");
        }

        public event EventHandler PropertiesSaved;

        public virtual void RaisePropertiesSaved()
        {
            // Raised with a null sender.
            PropertiesSaved?.Invoke(null, new EventArgs());
        }
    }
}
