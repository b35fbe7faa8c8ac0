/*
 * Describes a battle event record. Load parses its type, an infinity value and a script table from
 * a string through the shared static string stream. Pack and UnPack save and restore only the run
 * count exeNum_. The integer constants give numbered codes for script commands and event kinds.
 */
namespace data
{
    using namasapp;
    using main;
    using java.io;
    using java.util;
    using kairo.unity.ui;
    using kairo.unity.util;

    public class BattleEvent
    {

        /// <summary>
        /// Consecutive codes from 0 to 34, each distinct; none of them is referenced inside this
        /// class.
        /// </summary>
        public const int SCR_TALK = 0;
        public const int SCR_MESSAGE = 1;
        public const int SCR_MONEY = 2;
        public const int SCR_STR_PARAM = 3;
        public const int SCR_DIALOG = 4;
        public const int SCR_NEWS = 5;
        public const int SCR_WAIT = 6;
        public const int SCR_ENEMY_GROUP = 7;
        public const int SCR_BATTLE_END_WAIT = 8;
        public const int SCR_ESC_NO = 9;
        public const int SCR_ESC_OK = 10;
        public const int SCR_ENTRACE = 11;
        public const int SCR_NORMAL_BATTLE = 12;
        public const int SCR_TYPE_CHARACTER = 13;
        public const int SCR_TYPE_FOOD = 14;
        public const int SCR_TYPE_AURA = 15;
        public const int SCR_TYPE_RECOVERY = 16;
        public const int SCR_TYPE_COURSE = 17;
        public const int SCR_TYPE_OPEN_BUILD = 18;
        public const int SCR_TYPE_CHANGE_BGM = 19;

        public const int SCR_TYPE_CREATE_CASKET = 20;
        public const int SCR_TYPE_OPEN_CASKET = 21;
        public const int SCR_TYPE_SKILL = 22;
        public const int SCR_TYPE_MAP_EVENT = 23; 
        public const int SCR_TYPE_GET_CASKET = 24;
        public const int SCR_TYPE_GET_FOOD = 25;
        public const int SCR_TYPE_GET_RECOVERY = 26;
        public const int SCR_TYPE_GET_AURA = 27;
        public const int SCR_TYPE_RETURN = 28;
        public const int SCR_TYPE_ENEMY_TALK = 29;
        public const int SCR_TYPE_EX_KAIRO_ENTRANCE = 30;
        public const int SCR_TYPE_EX_KAIRO_TALK = 31;
        public const int SCR_TYPE_EX_KAIRO_ADD = 32;
        public const int EVENT_TYPE_CLIENT_ENTRACE = 33;
        public const int EVENT_TYPE_CLIENT_TALK = 34;

        /// <summary>
        /// Event kind codes; GetEventIconFrame returns type_ unchanged, so when type_ holds one of
        /// these, that same number is used as the icon frame.
        /// </summary>
        public const int TYPE_BATTLE = 0;
        public const int TYPE_EVENT = 1;
        public const int TYPE_REQUEST = 2;
        public const int TYPE_BIG_EVENT = 3;

        /// <summary>
        /// Cached on the first call to Load and shared by all events.
        /// </summary>
        private static AppData ap_ = null;

        public static BattleEvent Load(string dat)
        {
            if (ap_ == null)
            {
                ap_ = AppData.GetInstance();                
            }
            


            // Load resets the shared static string stream, and the object initializer then assigns
            // in the order written, type_ before infinity_, so the data string must list them in
            // that order; strParam_ always starts empty.
            StringUtilEx.SetStrStream(dat);
            return new BattleEvent
            {
                type_ = StringUtilEx.GetStrStreamInt(),
                infinity_ = StringUtilEx.GetStrStreamInt(),
                script_ = AppData.UnpackDoubleArray(),
                strParam_ = string.Empty,
            };


        }

        public int[][] script_;
        public string strParam_;

        public int type_;
        public int infinity_;
        /// <summary>
        /// Only exeNum_ goes through Pack and UnPack, so it is the only per-event value kept in
        /// saved data, and all other fields come from Load.
        /// </summary>
        public int exeNum_;
        /// <summary>
        /// Writes exactly one int, which must match the single read in UnPack.
        /// </summary>
        public void Pack(OutputStream output)
        {
            StreamUtil.WriteInt(output, exeNum_);
        }

        public void UnPack(InputStream input)
        {
            exeNum_ = StreamUtil.ReadInt(input);
        }

        public int GetEventIconFrame()
        {
            return type_;
        }
    }
}
