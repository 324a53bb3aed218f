/*
 * Holds static helpers for one game. It registers parse functions on four manager singletons and,
 * at build time, reads, bumps and writes back the APP_VERSION constant in a C# source file. It
 * also works on a ring of icon transforms under a parent, and reads the chosen chip from
 * PlayerPrefs. BuildVersion chains the version steps through the shared static version_App:
 * ReadAppVersion loads it, UpdateVersion derives the next value, and UpdateAppVersion_app writes
 * it back. The icon helpers find children by name, start or stop BlinkCarIcon components, set the
 * alpha of each icon's IconLight sprite, and map prize and special indexes to icon positions.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Game_12200100
{
    public  class CommonTool
    {
        #region version
        /// <summary>
        /// A relative path, so it resolves against the process's current working directory rather
        /// than the project folder.
        /// </summary>
        private const string APP_VERSION_FILE_PATH = @"Assets/Script/Assetbundles/GameVersion.cs";
        public static string CommonName = "Common";
        private static string version_App = string.Empty;
        public static void RegAllParseFuc()
        {
            GameMainMgr_12200100.Instance.RegParseFun();
            GameFrameMgr.Instance.RegParseFun();
            GameBaseMgr.Instance.RegParseFun();
            BankInfoMgr.Instance.RegParseFun();
        }
        /// <summary>
        /// The order matters: ReadAppVersion fills version_App, UpdateVersion derives the new
        /// string from it, and only then does UpdateAppVersion_app write that value into the file.
        /// </summary>
        public static void BuildVersion()
        {
            ReadAppVersion();
        version_App = UpdateVersion(ApplicationVersion);

        UpdateAppVersion_app();


    }

    public static String ApplicationVersion
    {
        get
        {
            // Returns the built-in fallback only while nothing has been read or assigned yet.
            if (version_App == string.Empty)
                version_App = "1.0.0520.100";
            return version_App;
        }
    }
    public static String ReadAppVersion()
    {
        FileStream fs = new FileStream(APP_VERSION_FILE_PATH, FileMode.Open);
        StreamReader sr = new StreamReader(fs);
        string app_version = "1.0.0.0";
        string line = sr.ReadLine();

        while (line != null)
        {
            if (line.Contains("APP_VERSION"))
            {
                app_version = line.Split('"', '"')[1];
                break;
            }
            line = sr.ReadLine();
        }
        sr.Dispose();
        fs.Dispose();
        version_App = app_version;
        return app_version;
    }



    /// <summary>
    /// 更新version App
    /// </summary>
    public static void UpdateAppVersion_app()
    {
        // Rewrites the file in place: every line is copied into a memory stream, the first
        // APP_VERSION line is replaced by a tab-indented const declaration, and the result is
        // copied back over the file.
        FileStream fs = new FileStream(APP_VERSION_FILE_PATH, FileMode.Open);
        StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("utf-8"));

        var ms = new MemoryStream();
        StreamWriter sw = new StreamWriter(ms, Encoding.GetEncoding("utf-8"));
        string line = sr.ReadLine();
        bool replaced = false;
        while (line != null)
        {
            if (!replaced && line.Contains("APP_VERSION"))
            {
                sw.WriteLine(string.Format("\t\tpublic const string APP_VERSION = \"{0}\";", version_App));
                replaced = true;
            }
            else
            {
                sw.WriteLine(line);
            }
            line = sr.ReadLine();
        }
        sw.Flush();
        fs.Position = 0;
        // GetBuffer returns the whole backing array, which can be longer than the data, so only
        // ms.Length bytes are written.
        fs.Write(ms.GetBuffer(), 0, (int)ms.Length);
        // Truncating is needed when the new text is shorter than the old one; otherwise stale
        // bytes would remain at the end.
        fs.SetLength(ms.Length);
        fs.Flush();

        ms.Dispose();
        sw.Dispose();
        sr.Dispose();
        fs.Dispose();
    }



    private static string UpdateVersion(string version)
    {
        string version_82 = "1.0.0.0";
        if (version != string.Empty)
        {
            string[] str_arr = version.Split('.');
            if (str_arr[2] != DateTime.Now.ToString("MMdd"))
            {
                str_arr[2] = DateTime.Now.ToString("MMdd");
            }
            version_82 = str_arr[0] + '.' + str_arr[1] + '.' + str_arr[2] + '.' + (int.Parse(str_arr[3]) + 1);
        }
        return version_82;
    }

    #endregion
    /// Get the child "name"

    public static Transform GetChildrenByName(Transform go, string name)
    {
        // Searches direct children only and returns the first one whose name matches; it returns
        // null when none matches.
        foreach (Transform  val  in  go)
        {
            if(val.name == name)
                return val;
        }
        return null;
    }

    public static void AddBlinkAllIcon(Transform iconTeam)
    {
        foreach (Transform icon in iconTeam)
        {
            // Adds a new BlinkCarIcon to every direct child and calls ResLoad on it immediately.
            var bcic = icon.gameObject.AddComponent<BlinkCarIcon>();
                bcic.ResLoad();
        }
    }
    public static void StopAllIconLight(Transform iconTeam,int alpha = 0)
    {
        foreach ( Transform icon  in  iconTeam)
        {
            // Children that have no BlinkCarIcon are skipped.
            BlinkCarIcon carIconBlink = icon.GetComponent<BlinkCarIcon>();
            if (carIconBlink)
            {
                carIconBlink.StopIconBlink();
            }
        }
    }

    public static void CloseAllIconLight(Transform iconTeam, int alpha = 0)
    {
        foreach (Transform icon in iconTeam)
        {
            // Each child is expected to have an "IconLight" child carrying a UISprite; a missing
            // one leads to a null dereference.
            Transform iconLight = CommonTool.GetChildrenByName(icon, "IconLight");
            var mUiSprite = iconLight.GetComponent<UISprite>();
            mUiSprite.alpha = alpha;
        }
    }


    //index from top
    public static Transform GetIconByIndex(Transform iconTeam,int index)
    {
            // Shifts the top-based index by 3 and wraps it once at 28, then zero-pads the name to
            // two digits: 5 becomes "Icon08", 7 becomes "Icon10", and 26 becomes 29, then 1,
            // giving "Icon01". Inputs above 52 are not wrapped into range.
            index+=3;
        index = index >= 28 ? index - 28 : index;
        string iconName = index <= 9 ? "Icon0" + index : "Icon" + index;
            return GetChildrenByName(iconTeam, iconName);
    }

    public static int GetCurXiaZhuChip() { 
        // GetInt returns 0 for a missing key, so without a stored choice the first entry of
        // ChipTypes is used.
        int curIndex = PlayerPrefs.GetInt(GameMainMgr_12200100.Instance.CURCHIP);
        return GameMainMgr_12200100.Instance.ChipTypes[curIndex];
    }

    public static int GetCurXiaZhuChipIndex() { 
        return PlayerPrefs.GetInt(GameMainMgr_12200100.Instance.CURCHIP);
    }

    public static int GetIconIndexBySpecialIndex(int prizeSpecial)
    {
        // Specials 0–3 map to icons spaced seven apart around the 28-point ring; any other value
        // gives -1.
        int iconIndex = -1;
        switch (prizeSpecial)
        {
            case 0: iconIndex = 1; break;
            case 1: iconIndex = 8; break;
            case 2: iconIndex = 15; break;
            case 3: iconIndex = 22; break;
            default: iconIndex = -1; break;
        }
        return iconIndex;
    }

    public static List<int> GetBlinkListBySpecialIndex(int prizeSpecial,int resultIndex)
    {
        List<int> blinkIconIndexs = new List<int>();
        // Treats 0–11 as rows of three. For resultIndex 7 (remainder 1), special 1 returns its row
        // 6, 7, 8, and special 3 returns the column 1, 4, 7, 10. Any other special returns just
        // resultIndex.
        int remainder = resultIndex%3;
        if (prizeSpecial == 1)
        {
            blinkIconIndexs.Add(resultIndex-remainder);
            blinkIconIndexs.Add(resultIndex+1-remainder);
            blinkIconIndexs.Add(resultIndex+2-remainder);
        }else if (prizeSpecial == 3)
        {
            blinkIconIndexs.Add(0+remainder);
            blinkIconIndexs.Add(3+remainder);
            blinkIconIndexs.Add(6+remainder);
            blinkIconIndexs.Add(9+remainder);
        }else
        {
            blinkIconIndexs.Add(resultIndex);
        }
        return blinkIconIndexs;
    }
    public static int GetResultIndexBySprizeIndex(int sprizeIndex)
    {
        // Non-negative input wraps into 0–11; because C# % keeps the sign, negative input stays
        // negative.
        int resultIndex = sprizeIndex%12;
        return resultIndex;
    }

    }
}
