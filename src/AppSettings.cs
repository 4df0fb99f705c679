/*
 * Holds the program's user settings in static fields and stores them in the current user's
 * registry under SOFTWARE\IxdeRex, one named value per setting. SaveSettings writes the fields
 * there and then adds or removes the program's entry in the per-user Windows Run key. LoadSettings
 * reads the values back, using a default for each one that is absent, and rebuilds the recent-file
 * list. On a first run with no key, the fields keep their initializers. Both methods catch any
 * exception and log it through Logger without a message box, so a failure partway through leaves
 * the steps already done in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public static class AppSettings
{
    /// <summary>
    /// Recently used file paths, saved as one semicolon-joined string and rebuilt on load from the
    /// paths that still exist on disk.
    /// </summary>
    public static MruList Files = new MruList();

    /// <summary>
    /// Defaults to the user's Personal folder, both here and as the fallback when data_path is
    /// absent.
    /// </summary>
    public static string DataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    public static Point windowLocation = Point.Empty;
    public static Size windowSize = Size.Empty;
    public static Point noteWindowLocation = Point.Empty;
    public static Size noteWindowSize = Size.Empty;
    /// <summary>
    /// Saved under the registry name form1_state; several fields below are also stored under names
    /// unlike their own, so pair them by the SetValue and GetValue calls, not by name.
    /// </summary>
    public static int tooltipMode = 0;
    public static bool showTooltips = false;
    public static bool reopenLastFile = false;
    public static bool autosave = false;
    /// <summary>
    /// Saved under daum_dic_size; LoadSettings falls back to 5 when that value is absent.
    /// </summary>
    public static int autosaveMinutes = 5;
    public static int maxHistory = 5;
    /// <summary>
    /// Replaced on load by a font built from the stored name, size and style flags.
    /// </summary>
    public static Font displayFont = new Font("돋움체", 10, FontStyle.Regular);
    /// <summary>
    /// Stored as a 32-bit ARGB integer via ToArgb and restored with Color.FromArgb.
    /// </summary>
    public static Color displayColor = Color.Black;
    /// <summary>
    /// Not kept under SOFTWARE\IxdeRex: on load it is true exactly when the Run key holds a value
    /// named IxdeRex.
    /// </summary>
    public static bool startWithWindows = false;
    /// <summary>
    /// Saved under the registry name open_one_instance.
    /// </summary>
    public static bool startMinimized = false;

    /// <summary>
    /// 설정 값 적용
    /// </summary>
    public static void SaveSettings()
    {
        try {
            Microsoft.Win32.RegistryKey reg;
            // Opens the key writable; if it doesn't exist yet it is created below, and if that
            // also yields null nothing is saved.
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\IxdeRex", true);

            if (reg == null) {
                reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\IxdeRex", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            if (reg == null) {
                return;
            }

            reg.SetValue("data_path", AppSettings.DataFolder);
            // Integers go in as DWORD values, which LoadSettings casts straight back to int.
            reg.SetValue("form1_location_x", AppSettings.windowLocation.X);
            reg.SetValue("form1_location_y", AppSettings.windowLocation.Y);
            reg.SetValue("form1_size_w", AppSettings.windowSize.Width);
            reg.SetValue("form1_size_h", AppSettings.windowSize.Height);
            reg.SetValue("toolWindow_location_x", AppSettings.noteWindowLocation.X);
            reg.SetValue("toolWindow_location_y", AppSettings.noteWindowLocation.Y);
            reg.SetValue("toolWindow_size_w", AppSettings.noteWindowSize.Width);
            reg.SetValue("toolWindow_size_h", AppSettings.noteWindowSize.Height);
            reg.SetValue("form1_state", AppSettings.tooltipMode);
            reg.SetValue("datatreeview_visible", AppSettings.showTooltips);
            reg.SetValue("memo_reopen", AppSettings.reopenLastFile);
            reg.SetValue("web_reopen", AppSettings.autosave);
            reg.SetValue("daum_dic_size", AppSettings.autosaveMinutes);

            string listValue = string.Empty;
            // Empty or whitespace entries are skipped and each kept path gets a trailing
            // semicolon, so ["a.txt", " ", "b.txt"] becomes "a.txt;b.txt;".
            for (int i = 0; i < AppSettings.Files.GetItems().Count; i++) {
                if (AppSettings.Files.GetItems()[i].Trim() != string.Empty) {
                    listValue += AppSettings.Files.GetItems()[i] + ";";
                }
            }
            // Booleans and the font size are stored as strings; the size is written in the invariant
            // culture. LoadSettings parses them back as strings.
            reg.SetValue("recent-file_list", listValue);
            reg.SetValue("memo_font_name", AppSettings.displayFont.FontFamily.Name);
            reg.SetValue("memo_font_size", AppSettings.displayFont.Size.ToString(System.Globalization.CultureInfo.InvariantCulture));
            reg.SetValue("memo_font_bold", AppSettings.displayFont.Bold);
            reg.SetValue("memo_font_italic", AppSettings.displayFont.Italic);
            reg.SetValue("memo_font_underline", AppSettings.displayFont.Underline);
            reg.SetValue("memo_font_strikeout", AppSettings.displayFont.Strikeout);
            reg.SetValue("memo_color", AppSettings.displayColor.ToArgb());
            reg.SetValue("open_one_instance", AppSettings.startMinimized);

            reg.Close();

            // Writable handle to the per-user Run key; if it can't be opened, the startup entry is
            // left as it was.
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);

            if (reg != null) {
                if (AppSettings.startWithWindows) {
                    reg.SetValue("IxdeRex", Application.ExecutablePath);
                }
                else {
                    // Passing false for throwOnMissingValue makes removing an absent entry do
                    // nothing instead of throwing.
                    reg.DeleteValue("IxdeRex", false);
                }

                reg.Close();
                reg = null;
            }
        }
        catch (Exception exception) {
            Logger.LogException("설정값 저장 실패", exception, false);
        }
    }

    /// <summary>
    /// 설정 값 불러오기
    /// </summary>
    public static void LoadSettings()
    {
        try {
            Microsoft.Win32.RegistryKey reg;
            // Opened read-only; with no key, every field keeps its current value, including
            // startWithWindows, since the Run key is then never read.
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\IxdeRex", false);

            if (reg == null) {
                return;
            }

            AppSettings.DataFolder = (string)reg.GetValue("data_path", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            // Each GetValue default applies only when that value is absent; a stored value of a
            // different kind makes the cast throw, which stops the load at that point.
            AppSettings.windowLocation.X = (int)reg.GetValue("form1_location_x", 0);
            AppSettings.windowLocation.Y = (int)reg.GetValue("form1_location_y", 0);
            AppSettings.windowSize.Width = (int)reg.GetValue("form1_size_w", 0);
            AppSettings.windowSize.Height = (int)reg.GetValue("form1_size_h", 0);
            AppSettings.noteWindowLocation.X = (int)reg.GetValue("toolWindow_location_x", 0);
            AppSettings.noteWindowLocation.Y = (int)reg.GetValue("toolWindow_location_y", 0);
            AppSettings.noteWindowSize.Width = (int)reg.GetValue("toolWindow_size_w", 0);
            AppSettings.noteWindowSize.Height = (int)reg.GetValue("toolWindow_size_h", 0);
            AppSettings.tooltipMode = (int)reg.GetValue("form1_state", 0);
            AppSettings.showTooltips = bool.Parse((string)reg.GetValue("datatreeview_visible", "False"));
            AppSettings.reopenLastFile = bool.Parse((string)reg.GetValue("memo_reopen", "False"));
            AppSettings.autosave = bool.Parse((string)reg.GetValue("web_reopen", "False"));
            AppSettings.autosaveMinutes = (int)reg.GetValue("daum_dic_size", 5);

            string list = (string)reg.GetValue("recent-file_list", string.Empty);

            // A trailing semicolon leaves an empty last element, e.g. "a.txt;b.txt;" gives
            // ["a.txt", "b.txt", ""], and the loop further down skips it.
            string[] v = list.Split(';');
            AppSettings.displayColor = Color.FromArgb((int)reg.GetValue("memo_color", Color.Black.ToArgb()));
            // When the font values are absent, the font falls back to this name at size 9 with no
            // style flags.
            string cn = (string)reg.GetValue("memo_font_name", "돋움체");
            // Written and read in the invariant culture, so a change of culture between runs keeps it.
            float cs = float.Parse((string)reg.GetValue("memo_font_size", "9"), System.Globalization.CultureInfo.InvariantCulture);
            bool cb = bool.Parse((string)reg.GetValue("memo_font_bold", "False"));
            bool ci = bool.Parse((string)reg.GetValue("memo_font_italic", "False"));
            bool cu = bool.Parse((string)reg.GetValue("memo_font_underline", "False"));
            bool cx = bool.Parse((string)reg.GetValue("memo_font_strikeout", "False"));
            // Starts from Regular and ORs in one flag per stored boolean, e.g. bold and underline
            // true gives Bold | Underline.
            FontStyle fs = FontStyle.Regular;

            if (cb) {
                fs = fs | FontStyle.Bold;
            }

            if (ci) {
                fs = fs | FontStyle.Italic;
            }

            if (cu) {
                fs = fs | FontStyle.Underline;
            }

            if (cx) {
                fs = fs | FontStyle.Strikeout;
            }

            AppSettings.displayFont = new Font(cn, cs, fs);
            AppSettings.startMinimized = bool.Parse((string)reg.GetValue("open_one_instance", "False"));

            if (v.Length > 0) {
                // Walks the entries from last to first and adds only nonblank paths that still
                // exist on disk; for "a.txt;b.txt;" the empty piece is skipped, then b.txt is
                // added before a.txt.
                for (int i = v.Length - 1; i > -1; i--) {
                    if (v[i].Trim() != string.Empty) {
                        if (System.IO.File.Exists(v[i]))
                            AppSettings.Files.Add(v[i]);
                    }
                }
            }

            reg.Close();

            // Read-only open of the Run key; whether it has a value named IxdeRex decides
            // startWithWindows.
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");

            if (reg != null) {
                string[] values = reg.GetValueNames();
                // Checks only that the name exists, not which path it holds.
                AppSettings.startWithWindows = System.Linq.Enumerable.Contains(values, "IxdeRex");
                values = null;
                reg.Close();
                reg = null;
            }
        }
        catch (Exception exception) {
            Logger.LogException("설정값 불러오기 실패", exception, false);
        }
    }

    #region 기존 목록 맨 앞 또는 맨 뒤에 추가하기 - AddFile(string filename)
    /// <summary>
    /// 기존 목록 맨 앞 또는 맨 뒤에 추가하기
    /// </summary>
    /// <param name="filename"></param>
    public static void AddFile(string filename)
    {
        // Passes straight to Files; the change reaches the registry only when SaveSettings runs
        // next.
        AppSettings.Files.Add(filename);
    }
    #endregion

    #region 기존 목록 끝 또는 처음에 있는 것을 삭제하기 - RemoveFile(string filename)
    /// <summary>
    /// 기존 목록 끝 또는 처음에 있는 것을 삭제하기
    /// </summary>
    /// <param name="filename"></param>
    public static void RemoveFile(string filename)
    {
        // Passes straight to Files; like AddFile, the change is persisted only by the next
        // SaveSettings.
        AppSettings.Files.Remove(filename);
    }
    #endregion
}
