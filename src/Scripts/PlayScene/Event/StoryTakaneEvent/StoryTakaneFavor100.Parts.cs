using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    public partial class StoryTakaneFavor100
    {
        // After the gift scene Takane's room is put back; a low favour (the mini-game failed) starts the failed story
        public UniTask FirstStep(bool isGallery)
        {
            if (_eventTakaneRoom != null) _eventTakaneRoom.SetActive(false);
            if (!isGallery) CheckNextEventCondition();
            return UniTask.CompletedTask;
        }
    }
}
