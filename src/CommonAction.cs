using System.Collections.Generic;
using Obmelia;
using Obmelia.Controller;
using Obmelia.PlayScene;

// Small cutscene actions: a screen flash, the shutter, an item header, the gallery's situation notes
public static class CommonAction
{
    public static readonly List<SituationID> GallerySituations = new();
    public static int Flashes { get; private set; }
    public static bool IsShutterClosed { get; private set; }

    public static void Flash() => Flashes++;

    /// <summary>
    /// Returns the state just set.
    /// </summary>
    public static bool Shutter(bool close) => IsShutterClosed = close;

    // the header of an obtained item: its name and what the player says of it
    public static string Header(string title, string text)
    {
        // Example: title "Key" and text "Rusty" give "Key", a line break, then "Rusty".
        var header = $"{title}\n{text}";
        CommonUIManager.Instance?.ShowNotice(header);
        return header;
    }

    public static void TriggerGalleryNotification(SituationID situationID)
    {
        // Each situation is noted once, in the order it was first triggered.
        if (!GallerySituations.Contains(situationID)) GallerySituations.Add(situationID);
    }

    // the player goes to the spot (nothing when already there)
    public static void SpotEnter(SpotID spotID)
    {
        if (SpotManager.Instance != null && SpotManager.Instance.CurrentSpot != spotID) SpotManager.Instance.Enter(spotID);
    }

    // the current spot's objects take the present time again after a cutscene moved them
    public static void SetupResource()
    {
        // Nothing happens without a manager, a known current spot, or that spot's object.
        if (SpotManager.Instance == null || !SpotManager.Instance._spots.TryGetValue(SpotManager.Instance.CurrentSpot, out var spot) || spot == null) return;
        // The true flag includes inactive children, so hidden objects take the present time as
        // well.
        foreach (var refresh in spot.GetComponentsInChildren<ITimelyRefresh>(true)) refresh.RefreshTimely();
    }

    public static void RefreshSpotTimeDisplay()
    {
        // Inactive TimeUIs are included, in no set order.
        foreach (var timeUI in UnityEngine.Object.FindObjectsByType<TimeUI>(UnityEngine.FindObjectsInactive.Include, UnityEngine.FindObjectsSortMode.None)) timeUI.ApplyPlayData();
    }
}
