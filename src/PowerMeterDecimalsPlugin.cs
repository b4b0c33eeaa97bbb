/*
 * Shows the swing power bar's value with two decimals and draws reference ticks on the bar, by
 * patching the game's bar UI through Harmony. Awake applies both patch classes. The label patch
 * runs after each power update: it reads the private label by reflection, asks
 * RemappedSwingDetector for a remap tag, and writes the text built by PowerLabelFormatter. The
 * tick patch runs once after the bar's Awake and adds ten lines and number labels under its
 * background image.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using PowerMeterDecimals;
using System.Reflection;
using UnityEngine;

[BepInPlugin("com.evnelia.sbg.powermeterdecimals", "PowerMeterDecimals", "1.0.1")]
public class PowerMeterDecimalsPlugin : BaseUnityPlugin
{
    private void Awake()
    {
        var harmony = new Harmony("com.evnelia.sbg.powermeterdecimals");
        // PatchAll applies every HarmonyPatch class in this assembly, so both patch classes below
        // take effect here; without this call neither one runs.
        harmony.PatchAll();
        Logger.LogInfo("PowerMeterDecimals loaded — power bar shows 2 decimal places.");
    }
}

[HarmonyPatch(typeof(SwingPowerBarUi))]
internal static class SwingPowerBarUiPatch
{
    /// <summary>
    /// Set once by the static constructor; it stays null if the private field is not found, and
    /// Postfix then returns without changing anything.
    /// </summary>
    private static FieldInfo _powerLabelField;

    static SwingPowerBarUiPatch()
    {
        _powerLabelField = typeof(SwingPowerBarUi)
            .GetField("powerLabel", BindingFlags.Instance | BindingFlags.NonPublic);
    }

    /// <summary>
    /// The target is chosen by reflection because the method is non-public and cannot be named with
    /// typeof in the attribute.
    /// </summary>
    [HarmonyTargetMethod]
    private static MethodBase TargetMethod()
    {
        return typeof(SwingPowerBarUi)
            .GetMethod("SetNormalizedPowerInternal", BindingFlags.Instance | BindingFlags.NonPublic);
    }

    [HarmonyPostfix]
    private static void Postfix(object __instance, float normalizedPower, float labelNormalizedPower)
    {
        try
        {
            if (_powerLabelField == null) return;
            object labelObj = _powerLabelField.GetValue(__instance);
            if (labelObj == null) return;

            // The text property is looked up on the label's runtime type, so any label component
            // with a public string text property works.
            PropertyInfo textProp = labelObj.GetType()
                .GetProperty("text", BindingFlags.Instance | BindingFlags.Public);

            if (textProp == null) return;

            string remapTag = RemappedSwingDetector.GetRemapTag(normalizedPower, labelNormalizedPower);
            string formatted = PowerLabelFormatter.Format(normalizedPower, labelNormalizedPower, remapTag);
            textProp.SetValue(labelObj, formatted, null);

            // Keeps the longer remapped form, such as "105.00  (RD 100)", on one line.
            DisableWordWrapping(labelObj);
        }
        catch { }
    }

    private static void DisableWordWrapping(object label)
    {
        PropertyInfo wordWrapProp = label.GetType()
            .GetProperty("enableWordWrapping", BindingFlags.Instance | BindingFlags.Public);

        // Returns early when the property is missing or not a bool, so the cast below cannot
        // throw. The setter is called only when wrapping is currently on.
        if (wordWrapProp == null || wordWrapProp.PropertyType != typeof(bool)) return;
        if ((bool)wordWrapProp.GetValue(label, null))
            wordWrapProp.SetValue(label, false, null);
    }
}

[HarmonyPatch]
internal static class TickMarksPatch
{
    private static readonly FieldInfo _backgroundField = typeof(SwingPowerBarUi)
        .GetField("background", BindingFlags.Instance | BindingFlags.NonPublic);

    [HarmonyTargetMethod]
    private static MethodBase TargetMethod()
    {
        return typeof(SwingPowerBarUi)
            .GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic);
    }

    [HarmonyPostfix]
    private static void Postfix(MonoBehaviour __instance)
    {
        try
        {
            if (_backgroundField == null) return;
            UnityEngine.UI.Image bg = _backgroundField.GetValue(__instance) as UnityEngine.UI.Image;
            if (bg == null) return;

            UnityEngine.RectTransform bgRect = bg.rectTransform;
            UnityEngine.Font font = UnityEngine.Resources.GetBuiltinResource<UnityEngine.Font>("Arial.ttf");

            // One tick every 10%, from 10% up to 100%.
            for (int pct = 10; pct <= 100; pct += 10)
            {
                // Gives the fraction of the background's height. For example, pct 30 gives 0.3,
                // and pct 100 puts the tick at the top edge.
                float yPos = pct / 100f;

                // Full-width horizontal line (brighter at 50% and 100%, dimmer elsewhere)
                bool isMajor = pct == 50 || pct == 100;
                float lineAlpha = isMajor ? 0.55f : 0.3f;

                GameObject tick = new GameObject(
                    "PowerTick_" + pct,
                    typeof(UnityEngine.UI.Image)
                );
                tick.transform.SetParent(bgRect, false);
                tick.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1f, 1f, 1f, lineAlpha);

                UnityEngine.RectTransform tr = tick.GetComponent<UnityEngine.RectTransform>();
                // With both anchors at the same height and x running from 0 to 1, the line
                // stretches across the full width. An offsetMax of y 1 makes it one unit tall.
                tr.anchorMin = new UnityEngine.Vector2(0f, yPos);
                tr.anchorMax = new UnityEngine.Vector2(1f, yPos);
                tr.offsetMin = new UnityEngine.Vector2(0f, 0f);
                tr.offsetMax = new UnityEngine.Vector2(0f, 1f);

                // Tiny percent label on the right end of the tick
                GameObject lbl = new GameObject(
                    "PowerTickLabel_" + pct,
                    typeof(UnityEngine.UI.Text)
                );
                lbl.transform.SetParent(bgRect, false);
                UnityEngine.UI.Text txt = lbl.GetComponent<UnityEngine.UI.Text>();
                txt.text = pct.ToString();
                txt.font = font;
                txt.fontSize = 9;
                txt.color = new UnityEngine.Color(1f, 1f, 1f, 0.75f);
                txt.alignment = UnityEngine.TextAnchor.MiddleRight;

                UnityEngine.RectTransform lr = lbl.GetComponent<UnityEngine.RectTransform>();
                // The label is pinned to the right edge at the tick's height with a right-middle
                // pivot. The offsets give a box 22 units wide and 12 tall that extends left from
                // the edge and is centred on the line.
                lr.anchorMin = new UnityEngine.Vector2(1f, yPos);
                lr.anchorMax = new UnityEngine.Vector2(1f, yPos);
                lr.pivot = new UnityEngine.Vector2(1f, 0.5f);
                lr.offsetMin = new UnityEngine.Vector2(-22f, -6f);
                lr.offsetMax = new UnityEngine.Vector2(0f, 6f);
            }
        }
        catch { }
    }
}
