/*
 * Stores login settings and sound switches in Unity PlayerPrefs and reads them back. Save writes
 * the login fields. SaveSound writes the music and sound flags from UserModel as 1 or 0. Load
 * reads everything back and copies the two flags into UserModel.
 */
using UnityEngine;
using weldarel.model;

namespace weldarel
{
    public class SaveData
    {
        /// <summary>
        /// These values are stored in loginType, and LOGIN_NORMAL is the default when nothing has
        /// been saved.
        /// </summary>
        public static int LOGIN_NORMAL = 0;
        public  static int LOGIN_FACEBOOk = 1;
        public static int LOGIN_PLAYNOW = 2;

        public int autoLogin;
        public string username = string.Empty;
        public string password = string.Empty;
        public string server = string.Empty;
        public string ip = string.Empty;
        public int loginType;
        public int isMusicOn = 1;
        public int isSoundOn = 1;
    }

    public class SaveLoadPrefrenceData : MonoBehaviour
    {

        /// <summary>
        /// The single shared instance is created with new, not attached to a GameObject, and
        /// returned by getInstance.
        /// </summary>
        private static SaveLoadPrefrenceData instance = new SaveLoadPrefrenceData();
        public static SaveLoadPrefrenceData getInstance()
        {
            return instance;
        }

        /// <summary>
        /// Save does not write the music and sound flags; SaveSound does that.
        /// </summary>
        public void Save(SaveData data)
        {
            PlayerPrefs.SetString("username", data.username);
            PlayerPrefs.SetString("password", data.password);
            PlayerPrefs.SetString("server", data.server);
            PlayerPrefs.SetString("ip", data.ip);
            PlayerPrefs.SetInt("loginType", data.loginType);
            PlayerPrefs.SetInt("autoLogin", data.autoLogin);
			PlayerPrefs.Save ();
        }

        public void SaveSound()
        {
            // true is written as 1 and false as 0, under the same keys that Load reads.
            int isSoundOn = 1;
            int isMusicOn = 1;
            if (UserModel.getInstance().isMusicOn)
            {
                isMusicOn = 1;
            }
            else
            {
                isMusicOn = 0;
            }
            if (UserModel.getInstance().isSoundOn)
            {
                isSoundOn = 1;
            }
            else
            {
                isSoundOn = 0;
            }
            PlayerPrefs.SetInt("isMusicOn", isMusicOn);
            PlayerPrefs.SetInt("isSoundOn", isSoundOn);
        }

        public SaveData Load()
        {
            SaveData data = new SaveData();
            data.username = PlayerPrefs.GetString("username");
            data.password = PlayerPrefs.GetString("password");
            data.server = PlayerPrefs.GetString("server");
            data.ip = PlayerPrefs.GetString("ip");
            // Keys that were never saved come back with defaults: an empty string for text fields,
            // LOGIN_NORMAL for loginType, 1 for music and sound, and 0 for autoLogin.
            data.loginType = PlayerPrefs.GetInt("loginType",SaveData.LOGIN_NORMAL);
            data.isMusicOn = PlayerPrefs.GetInt("isMusicOn", 1);
            data.isSoundOn = PlayerPrefs.GetInt("isSoundOn", 1);
            data.autoLogin = PlayerPrefs.GetInt("autoLogin", 0);
            // Only a stored value of exactly 1 turns music or sound on; any other number turns it
            // off.
            if (data.isMusicOn == 1)
            {
                UserModel.getInstance().isMusicOn = true;
            }
            else
            {
                UserModel.getInstance().isMusicOn = false;
            }
            if (data.isSoundOn == 1)
            {
                UserModel.getInstance().isSoundOn = true;
            }
            else
            {
                UserModel.getInstance().isSoundOn = false;
            }
            return data;
        }
    }
}
