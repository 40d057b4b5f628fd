using DG.Tweening;

// The player's figure walking in the cutscenes: its mover, its animation state and the cutscene moving it
public class PlayerCharacter : MonoBehaviourSingleton<PlayerCharacter>
{
    public UnitController UnitController;
    public readonly CharacterAnimatorState Animator = new();
    public Sequence CutsceneSequence;

    public void SetWorldPosition(UnityEngine.Vector3 position) => transform.position = position;

    /// <summary>
    /// Creates the controller only on the first enable; later enables keep the existing one.
    /// </summary>
    public void OnEnable() => UnitController ??= new UnitController(transform);
}
