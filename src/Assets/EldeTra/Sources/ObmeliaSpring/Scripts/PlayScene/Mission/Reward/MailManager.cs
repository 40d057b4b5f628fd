using System.Collections.Generic;

namespace Obmelia.PlayScene.Mission.Reward
{
    // The letters sent to the player this play (a letter comes once)
    public class MailManager
    {
        public static MailManager instance => GameSystem.Instance.Mail;

        public readonly List<string> Letters = new();

        public bool SendMail(string letterID)
        {
            if (Letters.Contains(letterID)) return false;
            Letters.Add(letterID);
            CommonUIManager.Instance?.ShowNotice(LocalizeManager.LocalizeText(letterID));
            return true;
        }
    }
}
