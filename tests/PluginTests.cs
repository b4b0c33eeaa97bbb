/*
 * Checks the Harmony-patched power bar end to end: the plugin is added once, then each test builds
 * a SwingPowerBarUi and reads its private fields through reflection. The tests cover the postfixes
 * on the patched methods, the two-decimal label with its swing-type or vanilla tag, the ticks
 * added on Awake, and the formatter on its own.
 */
using System.Globalization;
using System.Reflection;
using HarmonyLib;
using PowerMeterDecimals;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Loads the plugin and builds the bar as the example does; Harmony patches once per process, so
/// every test that needs the plugin sits in this class.
/// </summary>
public class PluginTests
{
    private const BindingFlags NON_PUBLIC = BindingFlags.Instance | BindingFlags.NonPublic;

    static PluginTests()
    {
        // A static constructor runs once before the first test, however many instances xUnit
        // creates, so the plugin is added only once.
        new GameObject("PowerMeterDecimals").AddComponent(typeof(PowerMeterDecimalsPlugin));
    }

    public PluginTests()
    {
        // Invariant culture keeps the decimal separator a dot, so "97.34" matches on any machine
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    [Fact]
    public void PluginPatchesTheBar()
    {
        foreach (string name in new[] { "SetNormalizedPowerInternal", "Awake" })
        {
            Patches patches = Harmony.GetPatchInfo(typeof(SwingPowerBarUi).GetMethod(name, NON_PUBLIC));
            // Exactly one postfix per method; a second load of the plugin would add another and
            // fail here.
            Assert.Single(patches.Postfixes);
        }
    }

    [Theory]
    [InlineData(0.9734f, 0.97f, SwingType.Normal, "97.34")]
    [InlineData(1.05f, 1f, SwingType.RocketDriver, "105.00  (RD 100)")]
    [InlineData(1.2f, 1f, SwingType.JumboBurger, "120.00  (JB 100)")]
    [InlineData(0.8f, 0.7f, null, "80.00  (vanilla 70)")]
    [InlineData(0.42f, 0.42f, null, "42.00")]
    public void SettingPowerWritesTwoDecimalsAndTag(float power, float label, SwingType? swingType, string expected)
    {
        var bar = (SwingPowerBarUi)new GameObject("Bar").AddComponent(typeof(SwingPowerBarUi));
        // A null golfer checks the vanilla tag, which appears only when the label differs from the
        // power, as 0.8 against 0.7 shows.
        GameManager.LocalPlayerAsGolfer = swingType.HasValue ? new PlayerGolfer(swingType.Value) : null;

        bar.SetNormalizedPower(power, label);

        var powerLabel = (PowerBarLabel)typeof(SwingPowerBarUi).GetField("powerLabel", NON_PUBLIC).GetValue(bar);
        Assert.Equal(expected, powerLabel.text);
        Assert.False(powerLabel.enableWordWrapping);
    }

    [Fact]
    public void BarWakesWithTenLabelledTicks()
    {
        var bar = new GameObject("Bar").AddComponent(typeof(SwingPowerBarUi));

        var background = (Image)typeof(SwingPowerBarUi).GetField("background", NON_PUBLIC).GetValue(bar);
        Transform bgRect = background.rectTransform;
        Assert.Equal(20, bgRect.childCount);
        for (int pct = 10; pct <= 100; pct += 10)
        {
            // Ticks and labels alternate, so pct 10 maps to children 0 and 1 and pct 100 to 18 and
            // 19, giving 20 children.
            GameObject tick = bgRect.GetChild(pct / 5 - 2).gameObject;
            GameObject label = bgRect.GetChild(pct / 5 - 1).gameObject;
            Assert.Equal("PowerTick_" + pct, tick.name);
            Assert.Equal(pct == 50 || pct == 100 ? 0.55f : 0.3f, tick.GetComponent<Image>().color.a);
            Assert.Equal("PowerTickLabel_" + pct, label.name);
            Assert.Equal(pct.ToString(), label.GetComponent<Text>().text);
        }
    }

    [Fact]
    public void FormatterShowsTagOnlyForRemapAndGuardsVanillaPercent()
    {
        Assert.Equal("97.00", PowerLabelFormatter.Format(0.97f, 0.97f, null));
        Assert.Equal("105.00  (RD 100)", PowerLabelFormatter.Format(1.05f, 1f, PowerLabelFormatter.ROCKET_DRIVER_TAG));
        Assert.Equal(97, PowerLabelFormatter.GetVanillaPercent(0.97f));
        // Any fraction above a whole percent rounds up, yet an exact 0.97 must still give 97.
        Assert.Equal(98, PowerLabelFormatter.GetVanillaPercent(0.971f));
    }
}
