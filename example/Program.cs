// Does the host's part and no more: loads the plugin as BepInEx would, then drives the game's
// power bar with each argument power:label[:SwingType].
using System;
using System.Globalization;
using System.Reflection;
using BepInEx;
using UnityEngine;
using UnityEngine.UI;

// As BepInEx: create each plugin of the assembly; its Awake runs and patches.
foreach (Type type in typeof(PowerMeterDecimalsPlugin).Assembly.GetTypes())
{
    BepInPlugin plugin = type.GetCustomAttribute<BepInPlugin>();
    if (plugin != null)
        new GameObject(plugin.Name).AddComponent(type);
}

// As the game: the bar wakes, then its power is set for each argument.
var bar = (SwingPowerBarUi)new GameObject("SwingPowerBar").AddComponent(typeof(SwingPowerBarUi));
Transform background = BarField<Image>("background").transform;
for (int i = 0; i < background.childCount; i++)
{
    GameObject child = background.GetChild(i).gameObject;
    Console.WriteLine(child.name + " " + child.GetComponent<Text>()?.text);
}

PowerBarLabel powerLabel = BarField<PowerBarLabel>("powerLabel");
foreach (string arg in args)
{
    string[] parts = arg.Split(':');
    SwingType swingType = SwingType.Normal;
    if (parts.Length < 2 || parts.Length > 3
        || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float power)
        || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float label)
        || (parts.Length == 3 && !Enum.TryParse(parts[2], out swingType)))
    {
        Console.WriteLine(arg + ": can't read it, skipped");
        continue;
    }

    GameManager.LocalPlayerAsGolfer = parts.Length == 3 ? new PlayerGolfer(swingType) : null;
    bar.SetNormalizedPower(power, label);
    Console.WriteLine(arg + " -> \"" + powerLabel.text + "\" wrapping " + powerLabel.enableWordWrapping);
}

T BarField<T>(string name)
{
    return (T)typeof(SwingPowerBarUi).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
}
