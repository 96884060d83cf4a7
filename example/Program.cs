using System;
using System.Globalization;
using System.Reflection;
using DallaVo.Ui;
using Template;
using TMPro;
using UnityEngine;

// Plays the engine's part: builds in code what a scene would hold, then plays a few frames and prints what the
// program shows.
CultureInfo.CurrentUICulture = new CultureInfo("de-DE");

// A UI manager with a data storage whose asset holds a timer, a toggle and an enable node.
var ui = new GameObject("Ui");
var manager = ui.AddComponent<UiManager>();
var storage = ui.AddComponent<UiDataStorage>();
var asset = ScriptableObject.CreateInstance<UiDataStorageAsset>();
Host.SetField(storage, "asset", asset);

var referenceMap = new UiDataStorageNode.ReferenceMap();
var timer = asset.AddNode(ref referenceMap, ScriptableObject.CreateInstance<UiDataStorageNodeTimer>());
var toggle = asset.AddNode(ref referenceMap, ScriptableObject.CreateInstance<UiDataStorageNodeToggle>(), "Music");
var enable = asset.AddNode(ref referenceMap, ScriptableObject.CreateInstance<UiDataStorageNodeEnable>());

// A populator that shows the enable node on a child panel.
var panel = new GameObject("Panel");
panel.transform.SetParent(ui.transform, false);
var populator = ui.AddComponent<UiEnablePopulator>();
Host.SetField(populator, "enableGameObject", panel);
populator.Register(enable);

// A splash whose caption is translated.
var splash = new GameObject("Splash").AddComponent<LogoSplash>();
var caption = splash.gameObject.AddComponent<TextMeshProUGUI>();
caption.text = "Loading";
var translationType = typeof(LogoSplash).GetNestedType("Translation", BindingFlags.NonPublic);
var translations = Array.CreateInstance(translationType, 2);
foreach (var (index, language, text) in new[] { (0, "EN", "Loading..."), (1, "DE", "Wird geladen...") })
{
    var translation = Activator.CreateInstance(translationType, true);
    Host.SetField(translation, "language", language);
    Host.SetField(translation, "text", text);
    translations.SetValue(translation, index);
}
Host.SetField(splash, "loadingText", caption);
Host.SetField(splash, "loadingTextLocalisation", translations);

manager.notificationTriggered += notification =>
    Console.WriteLine($"Notification: {notification.GetType().Name} from {notification.Node.GetDisplayName(0, null)}, ticked {((UiToggleNotification)notification).Value}");

Host.PlayFrame(0.016f);
timer.EndTime = manager.EpochSeconds + 3725;
Console.WriteLine($"Timer: {timer.FormattedText}");
Console.WriteLine($"Splash caption: {caption.text}");

Host.PlayFrame(0.016f);
Console.WriteLine($"Panel active: {panel.activeSelf}");
enable.enabledSelf.Value = false;
Console.WriteLine($"Panel active after enabledSelf false: {panel.activeSelf}");
enable.enabledSelf.Value = true;
Console.WriteLine($"Panel active after enabledSelf true: {panel.activeSelf}");

toggle.OnTickedChanged(true);
