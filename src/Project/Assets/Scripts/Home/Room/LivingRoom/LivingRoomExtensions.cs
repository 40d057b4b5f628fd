using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public static class LivingRoomExtensions
    {
        // The player's line about an object (e.g. why it can't be used now), with the pushed parameters filled in.
        public static UniTask ShowNormalSpecialDialog(this Component component, string text) =>
            DialogueManager.TalkAreaDialogue(new DialogueData(DataManager.Account.UserName, LocalizationUtility.Apply(text)));

        public static Color SetA(this Color color, float alpha) => new(color.r, color.g, color.b, alpha);

        public static Vector3 Add(this Vector3 vector, Vector2 delta) => new(vector.x + delta.x, vector.y + delta.y, vector.z);
    }
}
