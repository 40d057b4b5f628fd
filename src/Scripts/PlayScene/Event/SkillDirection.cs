/*
 * The four directions a camera shake records in Shaker.LastDirection.
 */
namespace Tuning.Character.Enemy
{
    public enum SkillDirection { Up, Down, Left, Right }
}
