// Stand-in for NodeCanvas dialogue trees (namespace NodeCanvas.DialogueTrees): imported by the game, none of its members called.
namespace NodeCanvas.DialogueTrees
{
    public class DialogueTreeController : UnityEngine.MonoBehaviour { }
}
