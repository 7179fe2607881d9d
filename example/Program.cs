// The Unity player's part: builds the game's scene, runs its frames, takes typed clicks and prints
// what the screen shows. Settings as in the inspector: --no-rewarded-video, --clear-prefs, --no-android.
using System;
using System.Globalization;

Scene scene = new Scene();
scene.adMob.useRewardBasedVideo = Array.IndexOf(args, "--no-rewarded-video") < 0;
scene.controller.clearPrefsOnStart = Array.IndexOf(args, "--clear-prefs") >= 0;
scene.store.android = Array.IndexOf(args, "--no-android") < 0;
scene.Activate();
scene.Print();
string line;
while ((line = Console.ReadLine()) != null)
{
	line = line.Trim();
	if (line.StartsWith("wait "))
		scene.Wait(float.Parse(line.Substring(5), CultureInfo.InvariantCulture));
	else if (line != "")
		scene.Click(line);
	scene.Print();
}
