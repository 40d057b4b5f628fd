using System.Collections.Generic;
using Obmelia.Controller;
using Obmelia.PlayScene;

// Small cutscene actions: a screen flash, the shutter, an item header, the gallery's situation notes
public static class CommonAction
{
    public static readonly List<SituationID> GallerySituations = new();
    public static int Flashes { get; private set; }
    public static bool IsShutterClosed { get; private set; }

    public static void Flash() => Flashes++;

    public static bool Shutter(bool close) => IsShutterClosed = close;

    // the header of an obtained item: its name and what the player says of it
    public static string Header(string title, string text)
    {
        var header = $"{title}\n{text}";
        CommonUIManager.Instance?.ShowNotice(header);
        return header;
    }

    public static void TriggerGalleryNotification(SituationID situationID)
    {
        if (!GallerySituations.Contains(situationID)) GallerySituations.Add(situationID);
    }
}
