namespace Obmelia.PlayScene
{
    // Extra settings a dialogue line may carry (none are read yet)
    public class DialogueOption
    {
    }
}
