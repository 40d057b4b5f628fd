using Cysharp.Threading.Tasks;

namespace Obmelia
{
    // Localize phase: re-reads the texts of the current language.
    public interface ILocalizable
    {
        UniTask ApplyLocalizeData();
    }
}
