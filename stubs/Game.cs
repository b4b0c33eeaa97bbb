// Stand-in for the golf game, which can't run here: the swing types, the local golfer and the swing
// power bar, with the non-public members that the plugin reaches by reflection.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>How the golfer swings; items remap some swings.</summary>
public enum SwingType
{
    Normal,
    RocketDriver,
    JumboBurger
}

/// <summary>A golfer.</summary>
public class PlayerGolfer
{
    private readonly SwingType _swingType;

    public PlayerGolfer(SwingType swingType)
    {
        _swingType = swingType;
    }

    private SwingType GetSwingType()
    {
        return _swingType;
    }
}

/// <summary>The game's global state.</summary>
public static class GameManager
{
    /// <summary>The local player's golfer, or null when there is none.</summary>
    public static PlayerGolfer LocalPlayerAsGolfer { get; set; }
}

/// <summary>The power bar's label.</summary>
public class PowerBarLabel
{
    /// <summary>The text shown.</summary>
    public string text { get; set; }

    /// <summary>Whether long text wraps onto another line.</summary>
    public bool enableWordWrapping { get; set; } = true;
}

/// <summary>The swing power bar.</summary>
public class SwingPowerBarUi : MonoBehaviour
{
    private PowerBarLabel powerLabel = new PowerBarLabel();

    private Image background = new GameObject("Background", typeof(Image)).GetComponent<Image>();

    private void Awake()
    {
    }

    /// <summary>Sets the bar's power and its label.</summary>
    public void SetNormalizedPower(float normalizedPower, float labelNormalizedPower)
    {
        SetNormalizedPowerInternal(normalizedPower, labelNormalizedPower);
    }

    // Not inlined, so that a patch on it always runs.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetNormalizedPowerInternal(float normalizedPower, float labelNormalizedPower)
    {
        powerLabel.text = Math.Round(labelNormalizedPower * 100f).ToString();
    }
}
