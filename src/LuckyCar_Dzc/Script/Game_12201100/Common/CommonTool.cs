/*
 * Static helpers for a car-themed betting game: they register message parse handlers on four
 * manager singletons, bump a version constant kept in a C# source file, and map game indices to
 * icon transforms and blink sets in the scene. BuildVersion chains ReadAppVersion, UpdateVersion
 * and UpdateAppVersion_app through the shared static version_App field, so the read must come
 * before the write. The icon helpers find children by exact name and expect each icon to hold a
 * HighLight/Box/IconLight hierarchy.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System;
using System.Collections.Generic;

namespace Game_12201100
{
    public class CommonTool
    {

        /// <summary>
        /// Relative path, resolved against the process working directory; both the read and the
        /// rewrite open this same file.
        /// </summary>
        private const string APP_VERSION_FILE_PATH = "Assets/Script/Assetbundles/GameVersion.cs";
        public static string CommonName = "Common";

        public static void RegAllParseFuc()
        {
            GameMainMgr_12201100.Instance.RegParseFun();
            GameFrameMgr.Instance.RegParseFun();
            GameBaseMgr.Instance.RegParseFun();
            BankInfoMgr.Instance.RegParseFun();
        }

        /// <summary>
        /// Holds the last version read or computed; empty means nothing has been read yet, which
        /// makes ApplicationVersion fall back to its default.
        /// </summary>
        static string version_App = string.Empty;
        public static void BuildVersion()
        {
            // ReadAppVersion must run first so that ApplicationVersion returns the file's value;
            // the incremented result is then stored back in version_App, which
            // UpdateAppVersion_app writes out.
            ReadAppVersion();
            version_App = UpdateVersion(ApplicationVersion);
            UpdateAppVersion_app();
        }

        public static string ApplicationVersion
        {
            get
            {
                if (version_App == string.Empty)
                    version_App = "1.0.0520.100";
                return version_App;
            }
        }

        /// <summary>
        /// 读取app_version.cs文件 
        /// </summary>
        public static string ReadAppVersion()
        {
            FileStream stream = new FileStream(APP_VERSION_FILE_PATH, FileMode.Open);
            StreamReader reader = new StreamReader(stream);
            string version_app = "1.0.0.0";
            string content = reader.ReadLine();
            while (content != null)
            {
                if (content.Contains("APP_VERSION"))
                {
                    // Takes the text between the first pair of double quotes, so a line of the
                    // form APP_VERSION = "1.0.0520.100"; yields 1.0.0520.100; a matching line with
                    // no quote throws here, and a file with no matching line returns 1.0.0.0.
                    version_app = content.Split('\"', '\"')[1];
                    break;
                }
                content = reader.ReadLine();
            } 
            reader.Dispose();
            stream.Dispose();
            version_App = version_app;

            return version_app;
        }

        /// <summary>
        /// 修改app_version.cs文件
        /// </summary>
        public static void UpdateAppVersion_app()
        {
            FileStream stream = new FileStream(APP_VERSION_FILE_PATH, FileMode.Open);
            StreamReader reader = new StreamReader(stream, Encoding.GetEncoding("utf-8"));
            MemoryStream memory = new MemoryStream();
            StreamWriter writer = new StreamWriter(memory, Encoding.GetEncoding("utf-8"));
            string content = reader.ReadLine();
            bool update = false;
            while (content != null)
            {
                // Only the first line containing APP_VERSION is replaced, and it is rewritten with
                // two leading tabs whatever its old indentation was; every other line is copied
                // unchanged.
                if (!update && content.Contains("APP_VERSION"))
                {
                    writer.WriteLine(string.Format("\t\tpublic const string APP_VERSION = \"{0}\";", version_App));
                    update = true;
                }
                else
                {
                    writer.WriteLine(content);
                }
                content = reader.ReadLine();
            }
            // Flushing first ensures the memory stream holds all of the new text before it is
            // copied over the file.
            writer.Flush();
            stream.Position = 0;
            // GetBuffer returns the whole internal buffer, so the write is limited to
            // memory.Length; SetLength then trims leftover old bytes when the new text is shorter.
            stream.Write(memory.GetBuffer(), 0, (int)memory.Length);
            stream.SetLength(memory.Length);
            stream.Flush();
            memory.Dispose();
            writer.Dispose();
            reader.Dispose();
            stream.Dispose();
        }

        /// <summary>
        /// Keeps the first two parts, sets the third to today's MMdd and adds one to the fourth,
        /// e.g. 1.0.0520.100 on a 0601 date becomes 1.0.0601.101; the counter keeps rising across
        /// days. The input needs at least four parts with a numeric fourth, and an empty input
        /// gives 1.0.0.0.
        /// </summary>
        private static string UpdateVersion(string version)
        {
            string ver = "1.0.0.0";
            if (version != string.Empty)
            {
                string[] baseVersion = version.Split('.');
                if (baseVersion[2] != System.DateTime.Now.ToString("MMdd"))
                {
                    baseVersion[2] = System.DateTime.Now.ToString("MMdd");
                }
                ver = baseVersion[0] + "." + baseVersion[1] + "." + baseVersion[2] + "." + ((int.Parse(baseVersion[3]) + 1)).ToString();
            }
            return ver;
        }

        #region
        /// <summary>
        /// 根据名字获取子物体Tramsform
        /// </summary>
        public static Transform GetChildrenByName(Transform go, string name)
        {
            // Searches direct children only, returns the first exact, case-sensitive name match,
            // and returns null when none matches.
            foreach (Transform childrenObj in go)
            {
                if (childrenObj.name == name)
                {
                    return childrenObj as Transform;
                }
            }
            return null;
        }
        #endregion

        #region
        /// <summary>
        /// 给指定租图标增加 闪烁脚本
        /// </summary>
        public static void AddBlinkAllIcon(Transform iconTeam)
        {
            foreach (Transform icon in iconTeam)
            {
                Game_12200100.BlinkCarIcon Blink = icon.gameObject.AddComponent<Game_12200100.BlinkCarIcon>();
                // A missing HighLight, Box or IconLight child makes a lookup return null and the
                // next access throw.
                Transform box = GetChildrenByName(GetChildrenByName(icon, "HighLight"), "Box");
                Blink.Light = box.GetComponent<UISprite>();
                Blink.IconLight = GetChildrenByName(box, "IconLight").gameObject;
            }
        }

        /// <summary>
        /// 闪烁控制 停止所有图标闪烁
        /// </summary>
        public static void StopAllIconLight(Transform iconTeam, Int32 alpha = 0)
        {
            foreach (Transform icon in iconTeam)
            {
                // Icons without a BlinkCarIcon component are skipped.
                Game_12200100.BlinkCarIcon Blink = icon.GetComponent<Game_12200100.BlinkCarIcon>();
                if (Blink)
                    Blink.StopIconBlink();
            }
        }

        public static void CloseAllIconLight(Transform iconTeam, Int32 alpha = 0)
        {
            foreach (Transform icon in iconTeam)
            {
                Transform box = GetChildrenByName(GetChildrenByName(icon, "HighLight"), "Box");
                UISprite light = box.GetComponent<UISprite>();

                // The integer alpha becomes the sprite's alpha, so the default 0 hides each
                // highlight box.
                light.alpha = alpha;
            }
        }

        /// <summary>
        /// 根据index获取相应图标
        /// </summary>
        public static Transform GetIconByIndex(Transform iconTeam, Int32 index)
        {
            // Shifts by 3 and wraps once over 28 icons, e.g. 6 gives Icon09, 10 gives Icon13 and
            // 25 gives Icon00; single digits are zero-padded to two.
            index = index + 3;
            index = (index >= 28 ? (index - 28) : index);
            string name = (index <= 9) ? "Icon0" + index : "Icon" + index;
            return GetChildrenByName(iconTeam, name);
        }

        /// <summary>
        /// 获取当前维护的下注筹码
        /// </summary>
        public static int GetCurXiaZhuChip()
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, which selects the first entry of
            // ChipTypes.
            int index = PlayerPrefs.GetInt(GameMainMgr_12201100.Instance.CURCHIP);
            return GameMainMgr_12201100.Instance.ChipTypes[index];
        }

        /// <summary>
        /// 获取当前维护的下注筹码索引
        /// </summary>
        public static int GetCurXiaZhuChipIndex()
        {
            return PlayerPrefs.GetInt(GameMainMgr_12201100.Instance.CURCHIP);
        }

        /// <summary>
        /// Special prizes 0 to 3 map to positions 1, 8, 15 and 22, seven apart; any other value
        /// gives -1.
        /// </summary>
        public static int GetIconIndexBySpecialIndex(int prizeSpecial)
        {
            int index = -1;
            switch (prizeSpecial)
            {
                case 0: { index = 1; } break;
                case 1: { index = 8; } break;
                case 2: { index = 15; } break;
                case 3: { index = 22; } break;
                default: { index = -1; } break;
            }
            return index;
        }

        /// <summary>
        /// For resultIndex 7, Mod is 1: prizeSpecial 1 yields its group of three, 6, 7 and 8;
        /// prizeSpecial 3 yields the same slot in four groups, 1, 4, 7 and 10; any other value
        /// yields only 7.
        /// </summary>
        public static List<int> GetBlinkListBySpecialIndex(int prizeSpecial, int resultIndex)
        {
            List<int> blinkList = new List<int>();
            int Mod = resultIndex % 3;
            if (prizeSpecial == 1)
            {
                blinkList.Add(resultIndex - Mod);
                blinkList.Add(resultIndex + 1 - Mod);
                blinkList.Add(resultIndex + 2 - Mod);
            }
            else if (prizeSpecial == 3)
            {
                blinkList.Add(0 + Mod);
                blinkList.Add(3 + Mod);
                blinkList.Add(6 + Mod);
                blinkList.Add(9 + Mod);
            }
            else
            {
                blinkList.Add(resultIndex);
            }
            return blinkList;
        }

        /// <summary>
        /// Folds 0 to 27 onto 0 to 11; each half of 14 skips positions 3 and 10 (17 and 24 in the
        /// second half), e.g. 16 gives 2 and 18 gives 3, while the skipped values and any
        /// out-of-range input give 12.
        /// </summary>
        public static int GetResultIndexBySprizeIndex(int sprizeIndex)
        {
            int index = 12;
            if (sprizeIndex == 0 || sprizeIndex == 14)
            {
                index = 0;
            }
            else if (sprizeIndex == 1 || sprizeIndex == 15)
            {
                index = 1;
            }
            else if (sprizeIndex == 2 || sprizeIndex == 16)
            {
                index = 2;
            }
            else if (sprizeIndex == 4 || sprizeIndex == 18)
            {
                index = 3;
            }
            else if (sprizeIndex == 5 || sprizeIndex == 19)
            {
                index = 4;
            }
            else if (sprizeIndex == 6 || sprizeIndex == 20)
            {
                index = 5;
            }
            else if (sprizeIndex == 7 || sprizeIndex == 21)
            {
                index = 6;
            }
            else if (sprizeIndex == 8 || sprizeIndex == 22)
            {
                index = 7;
            }
            else if (sprizeIndex == 9 || sprizeIndex == 23)
            {
                index = 8;
            }
            else if (sprizeIndex == 11 || sprizeIndex == 25)
            {
                index = 9;
            }
            else if (sprizeIndex == 12 || sprizeIndex == 26)
            {
                index = 10;
            }
            else if (sprizeIndex == 13 || sprizeIndex == 27)
            {
                index = 11;
            }
            return index;
        }
        #endregion
    }
}
