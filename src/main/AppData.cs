using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace main
{
    using data;
    using form;
    using game;
    using kairo.unity.lib;
    using kairo.unity.ui;
    using namasapp;

    public class AppData
    {
        private static AppData instance_ = null;

        /// <summary>
        /// Soft key labels: index 0 is blank, index 3 closes the screen.
        /// </summary>
        public static string[] softLabels_ = { string.Empty, "決定", "戻る", "閉じる" };

        public ResourceManager resBody_ = new ResourceManager(10);
        public ResourceManager resHead_ = new ResourceManager(10);
        public ResourceManager resChip_ = new ResourceManager(8);
        public ResourceManager resKairo_ = new ResourceManager(78);
        public ResourceManager resEffect_ = new ResourceManager(11);
        public ResourceManager resGame_ = new ResourceManager(14);

        public Canvas gc_ = new Canvas();
        public GameForm frmGame_ = new GameForm();

        /// <summary>
        /// The open sub form, or null.
        /// </summary>
        public MyFormBase form_;

        public ChipModel[] chipModel_;
        public Item[] item_;
        public MapBlock[] mapBlock_;
        public PlantData[] plantdata_;
        public Map map_;

        private string softLeft_ = string.Empty;
        private string softRight_ = string.Empty;

        private HashSet<int> tutorials_ = new HashSet<int>();

        public static AppData GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new AppData();
            }
            return instance_;
        }

        /// <summary>
        /// Reads an int[][] from the current string stream: the number of rows, then for each row
        /// its length and its values. "3,2,1,2,0,1,5" is {{1,2},{},{5}}.
        /// </summary>
        public static int[][] UnpackDoubleArray()
        {
            int[][] array = new int[StringUtilEx.GetStrStreamInt()][];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new int[StringUtilEx.GetStrStreamInt()];
                for (int j = 0; j < array[i].Length; j++)
                {
                    array[i][j] = StringUtilEx.GetStrStreamInt();
                }
            }
            return array;
        }

        /// <summary>
        /// Coroutine: reads master.txt, one record a line, the first field naming the kind. The
        /// buildings are placed once every other record is read.
        /// </summary>
        public IEnumerator LoadData()
        {
            WWW www;
            if (Application.platform == RuntimePlatform.Android)
                www = new WWW(Application.streamingAssetsPath + "/master.txt");
            else
                www = new WWW("file:///" + Application.streamingAssetsPath + "/master.txt");

            yield return www;

            List<ChipModel> chips = new List<ChipModel>();
            List<Item> items = new List<Item>();
            List<MapBlock> blocks = new List<MapBlock>();
            List<PlantData> plants = new List<PlantData>();
            List<string> builds = new List<string>();
            foreach (string line in www.text.Split('\n'))
            {
                string[] record = line.Trim().Split(',', 2);
                switch (record[0])
                {
                    case "chip": chips.Add(ChipModel.Load(record[1])); break;
                    case "item": items.Add(Item.Load(record[1])); break;
                    case "block": blocks.Add(MapBlock.Load(record[1])); break;
                    case "plant": plants.Add(PlantData.Load(record[1])); break;
                    case "build": builds.Add(record[1]); break;
                    case "map":
                        StringUtilEx.SetStrStream(record[1]);
                        map_ = new Map(StringUtilEx.GetStrStreamInt(), StringUtilEx.GetStrStreamInt());
                        break;
                }
            }
            chipModel_ = chips.ToArray();
            item_ = items.ToArray();
            mapBlock_ = blocks.ToArray();
            plantdata_ = plants.ToArray();

            // block index, x, y, then the figures of the building's top-left cell
            foreach (string build in builds)
            {
                StringUtilEx.SetStrStream(build);
                int block = StringUtilEx.GetStrStreamInt();
                int x = StringUtilEx.GetStrStreamInt();
                int y = StringUtilEx.GetStrStreamInt();
                MapChip chip = map_.mapChip_[y][x];
                chip.runningCost_ = StringUtilEx.GetStrStreamInt();
                chip.lookPrice_ = StringUtilEx.GetStrStreamInt();
                chip.satisfaction_ = StringUtilEx.GetStrStreamInt();
                chip.knowledge_ = StringUtilEx.GetStrStreamInt();
                map_.Build(block, x, y);
            }
            StringUtilEx.CloseStrStream();
        }

        /// <summary>
        /// One frame: runs the open form.
        /// </summary>
        public void Frame()
        {
            if (form_ != null)
            {
                form_.Process();
            }
        }

        /// <summary>
        /// Moves the cursor after the up and down keys and keeps it within the list, wrapping at
        /// the ends when loop is set, and the top so that the cursor shows among the lines.
        /// Returns {cursor, top}.
        /// </summary>
        public static int[] ScrollControl(int cursor, int top, int size, int lines, bool loop)
        {
            Canvas gc = GetInstance().gc_;
            if (gc.CheckKeyPulse(Canvas.KEY_UP))
                cursor--;
            if (gc.CheckKeyPulse(Canvas.KEY_DOWN))
                cursor++;

            if (cursor < 0)
                cursor = loop ? size - 1 : 0;
            if (size <= cursor)
                cursor = loop ? 0 : size - 1;

            if (cursor < top)
                top = cursor;
            if (top + lines <= cursor)
                top = cursor - lines + 1;
            return new int[] { cursor, top };
        }

        public void SetSoftLabel(string left, string right)
        {
            softLeft_ = left;
            softRight_ = right;
        }

        /// <summary>
        /// True when a soft key was pressed in this frame while it shows softLabels_[n].
        /// </summary>
        public bool IsPushSoftLabel(int n)
        {
            return (gc_.CheckKeyPulse(Canvas.KEY_SOFT1) && softLeft_ == softLabels_[n]) ||
                (gc_.CheckKeyPulse(Canvas.KEY_SOFT2) && softRight_ == softLabels_[n]);
        }

        public void PlaySe(int id)
        {
            Log.Info("PlaySe", id);
        }

        /// <summary>
        /// True the first time for an id, when the tutorial starts, and false after.
        /// </summary>
        public bool ExeTutorial(int id)
        {
            return tutorials_.Add(id);
        }
    }
}
