/*
 * Holds the app's settings and switches as mutable static fields on a Config subclass, plus a
 * helper that opens the store page for the running app. Several flags are computed from DEBUG and
 * PTW when static fields are initialized, so they keep those values even if DEBUG or PTW are
 * reassigned later.
 */
namespace cfg
{
    using kairo.common.cfg;

    public class MyConfig : kairo.common.cfg.Config
    {
        /// <summary>
        /// アプリ種別 0.小学生算数 1.中学生数学 2.高校生化学 3.企業
        /// </summary>
        public static int APPLI_TYPE = 2;

        public static bool DEBUG = false;
        
        public static bool PTW = false;
        
        /// <summary>
        /// Copied from DEBUG once, because static fields initialize in declaration order; assigning
        /// DEBUG later does not update this or the other DEBUG-derived flags, and DEBUG must stay
        /// declared above them.
        /// </summary>
        public static bool COUNT_ENABLE = DEBUG;
        
        public static bool PRINT = DEBUG;
        
        /// <summary>
        /// True only when DEBUG is on and PTW is off; with the values above it evaluates to false.
        /// </summary>
        public static bool USE_UNUSE_CHECK = DEBUG && !PTW;
        
        /// <summary>
        /// 言語設定 -1 システム依存
        /// </summary>
        public static int LANGUAGE = -1;
        
        public static bool LOWDEPTH_TEST = false;
        
        public static bool FULLSCREEN = false;
        
        public static int AD_SIZE = 0;
        
        public static bool LOCALIZE_FONT_SCALE = false;

        /// <summary>
        /// iCloudを利用するか
        /// </summary>
        public static bool ICLOUD = true;
        
        /// <summary>
        /// RSA暗号化に使用する公開鍵
        /// </summary>
        public static string BASE64_PUBLIC_KEY = "YOUR_BASE64_PUBLIC_KEY";
        /// <summary>
        /// 広告ユニットIDを入れて下さい
        /// </summary>
        public static string AD_UNIT_ID = "YOUR_AD_UNIT_ID";

        /// <summary>
        /// デバッグ時の強制ＵＲＬ抽出フラグ　リリース時にはfalseを入れること。
        /// </summary>
        public static bool TRACE_URL = true;

        /// <summary>
        /// デバッグ時の強制ＵＩＤ設定フラグ リリース時もfalse
        /// </summary>
        public static bool DEBUG_UID = true;

        /// <summary>
        /// デバッグ時のＵＩＤ
        /// </summary>
        public static string UID = "YOUR_DEBUG_UID";

        /// <summary>
        /// 利用者登録フロー画面の表示
        /// </summary>
        public static bool REGIST_ENABLE = false;
        
        /// <summary>
        /// 体験版ならばtrue
        /// </summary>
        public static bool TRIAL_VERSION = false;
        
        /// <summary>
        /// 広告の表示
        /// </summary>
        public static bool ADMOB_ENABLE = false;
        
        /// <summary>
        /// デバッグコマンドの有効化
        /// </summary>
        public static bool DEBUG_CMD = DEBUG;
        
        /// <summary>
        /// デバック情報の表示
        /// </summary>
        public static bool SHOW_DEBUG = DEBUG && !PTW;
        
        /// <summary>
        /// Follows the same DEBUG and PTW rule as SHOW_DEBUG, evaluated once at initialization.
        /// </summary>
        public static bool SHOW_FPS = DEBUG && !PTW;
        
        public static bool SHOW_MEM = false;
        
        public static bool QUALITY_DOWN_DRAW = true;
        
        public static bool BATTLE_FORCE_TOP = true;
        
        public static bool UNITY_EDITOR = false;
        
        public static bool DEBUG_DRAW = false;

        public static long updataTime_ = 0;

        public static long drawTime_ = 0;

        public static int harvestMode_ = 0;
                
        //ゲームのパッケージID
        public static int PID = 49;
        
        //ゲーム名
        public static string APPLI_NAME = "starkairo_ja";
        
        //Assetバンドル出力時の変数
        public static string OUTPUT_CSV_NAME = "Kairobotica";
        
        //オフィシャルのURLを開く
        /// <summary>
        /// Opens the official URL.
        /// </summary>
        public static void OpenOfficialUrl ()
        {
			// Reads the package name of the running app from the UI layer.
			string packageName = kairo.unity.ui.IApplication.GetCurrentApp().GetPackageName();
            
            // This reads the base Config field, and MyConfig.TRIAL_VERSION is a separate field
            // that hides it, so setting only the field in this class does not change this branch.
            if (kairo.common.cfg.Config.TRIAL_VERSION)
            {
				// For a trial build the last character is cut off, so "abc.appx" becomes
				// "abc.app"; an empty package name makes Substring throw
				// ArgumentOutOfRangeException.
				packageName = packageName.Substring(0, packageName.Length - 1);
            }
			kairo.unity.ui.Canvas.OpenBrowser("market://details?id="+packageName);
        }

    }
}
