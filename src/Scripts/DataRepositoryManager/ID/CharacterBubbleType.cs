/*
 * Names the kinds of bubble a character can show, as plain enum values.
 */
namespace Obmelia.PlayScene
{
    public enum CharacterBubbleType
    {
        Default, TalkAble, StoryExists, GameMission, DateSpecial, GiftReaction, Runaway, Shower,
        Slap, Toilet, WaitingRod,
    }
}
