/*
 * Names the characters by ID; IDExtensions builds favour story flag IDs as 1000 or 2000 plus a
 * member's position, so reordering members changes those IDs.
 */
namespace Obmelia
{
    public enum CharacterID
    {
        /// <summary>
        /// None is 0 and Asami is 5, so Asami's favour flag ID is 1005 and her fully charged one
        /// 2005.
        /// </summary>
        None, NONE, Player, MainCharacter, MC, Asami, Mio, Takane,
        Yoshiko, Arian, Aris, Asera, Char010, Char012, Char017, Char018,
        Elpha, Ema, Heroine7, Hiori, Hiyori, Khaenri, MS_Khaenri, Kurenai,
        Kurisu, Libra, Nana, Natsume, Ouma, Peach, Rellia, Rizza,
        Rokki, Shyli, Sistina, Yukari, shio, Primary, HIGH, LOW,
    }
}
