/*
 * Holds the process-wide UI language and broadcasts changes to registered listeners.
 * SetCurrentLanguage notifies every registered monitor before the switch, stores the new value and
 * sets the calling thread's UI culture, then notifies them again with the old and new values. The
 * language starts as Japanese. UILanguageHelper maps the operating system's installed UI culture
 * to English, or to Japanese for anything else.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Threading;

namespace SelraNix
{
    public class UILanguageMonitor
    {
        public static UILanguageMonitor Instance => sThe;

        UILanguage _currentLanguage;
        /// <summary>
        /// Notification order is registration order. AddMonitor ignores null and entries already
        /// present by Equals, so each listener is called once per phase.
        /// </summary>
        readonly List<ILanguageChangeMonitor> _monitors;

        // Singleton Pattern
        private UILanguageMonitor()
        {
            _currentLanguage = UILanguage.Japanese;
            _monitors = new List<ILanguageChangeMonitor>();
        }

        public UILanguage GetCurrentLanguage()
        {
            return _currentLanguage;
        }

        public string GetCurrentLanguageAsString()
        {
            switch (_currentLanguage)
            {
            case UILanguage.English:
                return UIStrings.kLANGUAGE_English;

            case UILanguage.Japanese:
                return UIStrings.kLANGUAGE_Japanese;
            default:
                return UIStrings.kLANGUAGE_Japanese; // Set Japanese as the default 
            }
        }

        public void AddMonitor(ILanguageChangeMonitor monitor)
        {
            if ((monitor != null) && !_monitors.Contains(monitor))
            {
                _monitors.Add(monitor);
            }
        }

        public void RemoveMonitor(ILanguageChangeMonitor monitor)
        {
            if (monitor != null)
            {
                _monitors.Remove(monitor);
            }
        }

        /// <summary>
        /// Nothing checks for an unchanged value, so setting the current language again still runs
        /// both notification rounds. Callbacks must not call AddMonitor or RemoveMonitor, because
        /// changing a List while foreach enumerates it throws InvalidOperationException.
        /// </summary>
        public void SetCurrentLanguage(UILanguage newLanguage)
        {
            foreach (ILanguageChangeMonitor monitor in _monitors)
            {
                monitor.AboutToChange(_currentLanguage, newLanguage);
            }

            UILanguage oldLanguage = _currentLanguage;
            _currentLanguage = newLanguage;

            CultureInfo culture;

            switch (newLanguage)
            {
            case UILanguage.English:
                culture = new CultureInfo("en-US");
                break;
            case UILanguage.Japanese:
                culture = new CultureInfo("ja-JP");
                break;
            default:
                culture = new CultureInfo("ja-JP");
                break;
            }

            // Only the calling thread's UI culture changes; other threads keep their own.
            Thread.CurrentThread.CurrentUICulture = culture;

            foreach (ILanguageChangeMonitor monitor in _monitors)
            {
                monitor.DidChange(oldLanguage, newLanguage);
            }
        }

        /// <summary>
        /// Built once by the static initializer before Instance first returns it.
        /// </summary>
        private static readonly UILanguageMonitor sThe = new UILanguageMonitor();
    }


    public static class UILanguageHelper
    {
        public static UILanguage GetUILanguageFromUserDefaultLCID()
        {
            // An installed culture of en-GB yields "en" and maps to English; fr-FR yields "fr" and
            // falls through to Japanese.
            string language = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;

            if (string.Equals(language, "en", StringComparison.OrdinalIgnoreCase))
            {
                return UILanguage.English;
            }

            return UILanguage.Japanese;
        }
    }
}
