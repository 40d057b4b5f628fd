/*
 * Contract for windows opened and closed asynchronously, with a close-request hook.
 */
using Cysharp.Threading.Tasks;

public interface IClosableUI
{
    UniTask OpenUI();
    UniTask CloseUI();
    void OnCloseRequest();
}
