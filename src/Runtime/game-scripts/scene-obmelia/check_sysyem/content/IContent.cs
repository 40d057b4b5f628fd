using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    // A play content run by ContentManager (fishing, seal gacha, the peep places ...)
    public interface IContent
    {
        ContentID ID { get; }
        bool IsEnd { get; set; }

        void PlayContent();
        bool ResetContent();

        UniTask ApplyLocalization() => UniTask.CompletedTask;
        void TimelyProcess() { }
        void RefreshTimely() { }
    }
}
