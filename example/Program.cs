// Plays the engine's part and no more: starts the scene, opens the use-item screen on the building
// at x y (default: the lab), and runs it frame by frame with the keys that a player presses: select
// on the item at the given place in the list (default: the first), the right soft key to finish.
// Usage: dotnet run --project example/Example.csproj -- [x y item]
using System;
using form;
using game;
using kairo.unity.ui;
using main;
using scene;
using UnityEngine;

Application.identifier = "com.example.citybuilder";
MainScene mainScene = new MainScene();
mainScene.Start();

AppData ap = AppData.GetInstance();
int x = args.Length > 1 ? int.Parse(args[0]) : 1;
int y = args.Length > 1 ? int.Parse(args[1]) : 1;
int place = args.Length > 2 ? int.Parse(args[2]) : 0;
MapChip chip = ap.map_.mapChip_[y][x];
Print("before", chip);

SubForm form = new SubForm(chip);
ap.form_ = form;
for (int i = 0; i < place; i++)
    Press(Canvas.KEY_DOWN);
Press(Canvas.KEY_SELECT);
while (form.winExeState_ == 1 && form.useItemStep_ != 4)
    Press(0);
while (ap.form_ != null)
    Press(Canvas.KEY_SOFT2);
Print("after", chip);

void Press(int keys)
{
    ap.gc_.SetKeyPulse(keys);
    mainScene.Update();
}

static void Print(string when, MapChip chip)
{
    Console.WriteLine(when + ": " + chip.GetMapBlock().name_ + ", running cost " + chip.runningCost_ +
        ", look price " + chip.lookPrice_ + ", satisfaction " + chip.satisfaction_ + ", knowledge " + chip.knowledge_);
}
