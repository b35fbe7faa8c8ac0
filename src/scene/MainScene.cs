/*
 * Engine script: Start registers the app, copies the config flags and starts both loaders, then
 * each Update runs one frame of the open form.
 */
using UnityEngine;

namespace scene
{
    using cfg;
    using data;
    using kairo.common.cfg;
    using kairo.unity.ui;
    using main;

    /// <summary>
    /// The scene script that the engine calls: the game's start.
    /// </summary>
    public class MainScene : MonoBehaviour, IApplication
    {
        public void Start()
        {
            IApplication.SetCurrentApp(this);
            Config.DEBUG = MyConfig.DEBUG;
            Config.TRIAL_VERSION = MyConfig.TRIAL_VERSION;
            // Maps, blocks and items exist only after LoadData has run, and any form needs them.
            StartCoroutine(AppData.GetInstance().LoadData());
            StartCoroutine(StreamingData.GetInstance().LoadBanWordData());
        }

        public void Update()
        {
            AppData.GetInstance().Frame();
        }

        public string GetPackageName()
        {
            return Application.identifier;
        }
    }
}
