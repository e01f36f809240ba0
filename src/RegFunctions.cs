/*
 * Stores and restores values under a registry key given as a parent key plus subkey path, and uses
 * them to keep a form's position, size and window state between runs. Reads fall back to a default
 * supplied by the caller and do not raise, while writes create the subkey when needed and report
 * failures in a message box. SavePosition and SetPosition write and read the same five value
 * names, X, Y, Width, Height and WindowState, so both must be given the same parent key and
 * subkey.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Slideshow
{
    public class RegFunctions
    {
        #region Registry functions
        /// <summary>
        /// Same as the four-argument form with a null default, so a missing key or value yields
        /// null.
        /// </summary>
        public static Object ReadRegKey(RegistryKey ParentKey, string SubKey, string ValueName)
        {
            return ReadRegKey(ParentKey, SubKey, ValueName, null);
        }

        /// <summary>
        /// Returns the stored value as the registry hands it back, such as a boxed int or a string,
        /// or oDefault when the value is absent or anything fails.
        /// </summary>
        public static Object ReadRegKey(RegistryKey ParentKey, string SubKey, string ValueName, Object oDefault)
        {
            RegistryKey RegKey = null;
            Object RetVal = null;
            
            try
            {
                RegKey = ParentKey.OpenSubKey(SubKey, true);

                // A missing subkey is turned into an exception so that it ends in the empty catch
                // below and the method returns oDefault.
                if (RegKey == null)
                    throw new Exception("The registry key " + SubKey + " doesn't exist");

                RetVal = RegKey.GetValue(ValueName);

                if (RetVal != null)
                {
                    return RetVal;
                }
                else
                {
                    return oDefault;
                }
            }
            catch { }
            finally
            {
                // Closes the key on every path, the returns above included.
                if (RegKey != null)
                    RegKey.Close();
            }

            // Reached only after an exception, such as a missing subkey or a failed open.
            return oDefault;
        }

        public static void SaveToReg(RegistryKey ParentKey, string SubKey, string ValueName, Object Value)
        {
            RegistryKey RegKey = null;
            
            try
            {
                RegKey = ParentKey.OpenSubKey(SubKey, true);

                // CreateSubKey builds every missing level of the path, so the first save works
                // even when none of the path exists yet.
                if (RegKey == null)
                    RegKey = ParentKey.CreateSubKey(SubKey);

                RegKey.SetValue(ValueName, Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (RegKey != null)
                    RegKey.Close();
            }
        }
        #endregion

        #region Form functions
        public static void SavePosition(RegistryKey ParentKey, String SubKey, Form form)
        {
            try
            {
                // Bounds are saved only in the normal state, so a maximized or minimized window
                // keeps the restored size on record; the state is saved every time, a minimized
                // window as normal so that the next start does not open out of sight.
                if (form.WindowState == FormWindowState.Normal)
                {
                    SaveToReg(ParentKey, SubKey, "X", form.Left);
                    SaveToReg(ParentKey, SubKey, "Y", form.Top);
                    SaveToReg(ParentKey, SubKey, "Width", form.Width);
                    SaveToReg(ParentKey, SubKey, "Height", form.Height);
                }

                // WindowState is stored as its Int16 enum value, which SetPosition casts back.
                SaveToReg(ParentKey, SubKey, "WindowState", Convert.ToInt16(form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : form.WindowState));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Centers the form on the primary screen's working area when no X or Y is stored; width
        /// and height fall back to the form's current size. Example: a 1920 by 1040 working area
        /// and a 400 by 300 form give X 760 and Y 370.
        /// </summary>
        public static void SetPosition(RegistryKey ParentKey, String SubKey, Form form)
        {
            try
            {
                // Define the defaults
                Int16 defaultX = Convert.ToInt16(Screen.PrimaryScreen.WorkingArea.Width / 2 - form.Width / 2);
                Int16 defaultY = Convert.ToInt16(Screen.PrimaryScreen.WorkingArea.Height / 2 - form.Height / 2);

                // X and Y pass through Int16, so a stored value outside that range throws, the
                // message box shows it, and none of the stored values is applied.
                Int16 X = Convert.ToInt16(ReadRegKey(ParentKey, SubKey, "X", defaultX));
                Int16 Y = Convert.ToInt16(ReadRegKey(ParentKey, SubKey, "Y", defaultY));

                form.Left = X;
                form.Top = Y;
                form.Width = Convert.ToInt32(ReadRegKey(ParentKey, SubKey, "Width", form.Width));
                form.Height = Convert.ToInt32(ReadRegKey(ParentKey, SubKey, "Height", form.Height));

                // Applied after the bounds, so a form restored as maximized has its stored normal
                // bounds set first.
                FormWindowState thisWindowState = (FormWindowState)Convert.ToInt16(ReadRegKey(ParentKey, SubKey, "WindowState", FormWindowState.Normal));
                form.WindowState = thisWindowState;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion        
    }
}
