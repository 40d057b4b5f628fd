using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    public partial class SpotObject
    {
        // the object's key in the spot's data tables (beach missions, dialogues)
        public DataID DataID { get; set; }

        // an object readied by its sector
        public virtual void Init(SectorID sectorID) => Init();

        // Shows or hides the object itself (no override runs: subclasses call it from their Show)
        public UniTask Show(bool show)
        {
            // Returns a finished task, so callers can await it like the asynchronous shows.
            gameObject.SetActive(show);
            return UniTask.CompletedTask;
        }
    }
}
