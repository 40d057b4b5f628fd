/*
 * Names the four mission kinds; Heroine is 0, the default.
 */
namespace Obmelia.PlayScene
{
    public enum MissionType { Heroine, Collect, TalkTime, Treasure }
}
