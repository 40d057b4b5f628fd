namespace GPM.Perspective.View.Category
{
    // A task button of the category screen, locked while a scene plays over it
    public class UICategoryTask : Base
    {
    }
}
