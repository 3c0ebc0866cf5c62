/*
 * Reads and writes single values in the app-private Android preferences file named MyPreferences,
 * working as a small key/value settings store. Every method fetches the preferences through the
 * application context again, so the class keeps no state of its own. Getters fall back to per-key
 * defaults when a key has never been saved. The setters and RemoveObject each make one edit and
 * commit it before returning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using belreria.payroll;
using NSUserDefaults;

namespace NSUserDefaults
{
    public static class StandardUserDefaults
    {
        /// <summary>
        /// Returns false when the key is absent. As with every getter here, reading a key that was
        /// stored with another type makes Android throw a cast exception.
        /// </summary>
        public static bool BoolForKey(string strKey)
        {
            Android.Content.ISharedPreferences prefs 
                = Android.App.Application.Context.GetSharedPreferences("MyPreferences", Android.Content.FileCreationMode.Private);
            return prefs.GetBoolean(strKey, false);
        }

        public static String StringForKey(String strKey)
        {
            Android.Content.ISharedPreferences prefs
            = Android.App.Application.Context.GetSharedPreferences("MyPreferences", Android.Content.FileCreationMode.Private);
            // The listed keys get their own fallback only while nothing is stored under them. Once
            // SetString saves a value, that value is returned instead, and RemoveObject brings the
            // fallback back. Any other key falls back to an empty string.
            switch (strKey) 
            {
                case "Hours":
                    return prefs.GetString(strKey, "37.5");
                case "TaxCode":
                    return prefs.GetString(strKey, "944");
                case "Expense":
                    return prefs.GetString(strKey, "1000");
                case "Margin":
                    return prefs.GetString(strKey, "20");
                case "TL":
                    return prefs.GetString(strKey, "L");
                case "NIL":
                    return prefs.GetString(strKey, "A");
                default:
                    return prefs.GetString(strKey, String.Empty);
            }
        }
        public static int IntForKey(string strKey)
        {
            Android.Content.ISharedPreferences prefs
                            = Android.App.Application.Context.GetSharedPreferences("MyPreferences", Android.Content.FileCreationMode.Private);
            // Monthly falls back to 1. CIS, Age and every other key fall back to 0, so those two
            // cases give the same result as the default.
            switch (strKey)
            {
                case "Monthly":
                    return prefs.GetInt(strKey, 1);
                case "CIS":
                    return prefs.GetInt(strKey, 0);
                case "Age":
                    return prefs.GetInt(strKey, 0);
                default:
                    return prefs.GetInt(strKey, 0);
            }
        }
        /// <summary>
        /// Takes the value first and the key second, the reverse of the editor's PutString.
        /// Swapping the arguments at a call site stores the data under the wrong name.
        /// </summary>
        public static void SetString(String value, string StrKey)
        {
            Android.Content.ISharedPreferences prefs
                            = Android.App.Application.Context.GetSharedPreferences("MyPreferences", Android.Content.FileCreationMode.Private);
            Android.Content.ISharedPreferencesEditor edit = prefs.Edit();
            edit.PutString(StrKey, value);
            edit.Commit();
        }
        public static void SetInt(int value, string StrKey)
        {
            Android.Content.ISharedPreferences prefs
                            = Android.App.Application.Context.GetSharedPreferences("MyPreferences", Android.Content.FileCreationMode.Private);
            Android.Content.ISharedPreferencesEditor edit = prefs.Edit();
            edit.PutInt(StrKey, value);
            edit.Commit();
        }
        public static void SetBool(bool value, string StrKey)
        {

            Android.Content.ISharedPreferences prefs
                = Android.App.Application.Context.GetSharedPreferences("MyPreferences", Android.Content.FileCreationMode.Private);
            Android.Content.ISharedPreferencesEditor edit = prefs.Edit();
            edit.PutBoolean(StrKey, value);
            edit.Commit();
        }
        /// <summary>
        /// After removal, each getter returns its per-key fallback for this key again.
        /// </summary>
        public static void RemoveObject(string StrKey) {
            Android.Content.ISharedPreferences prefs
    = Android.App.Application.Context.GetSharedPreferences("MyPreferences", Android.Content.FileCreationMode.Private);
            Android.Content.ISharedPreferencesEditor edit = prefs.Edit();
            edit.Remove(StrKey);
            edit.Commit();
        }
    }
}
